/*
 * Maps one row of the AsnadView view to an entity whose properties each keep a backing field and
 * report every assignment through OnPropertyChanged with the old and new value. GetRadifha builds
 * a deferred NHibernate LINQ query over line rows of a caller-chosen RadifSanadKala type. Those
 * rows are matched on this entity's SanadID, and the query eager-fetches Kala with its Gorooh,
 * plus Vahed. Each mapped field except ID has a matching Available property, which counts 0,
 * decimal zero, null or an empty Nullable as absent. The constructor seeds the three date fields
 * from EntityObject.DefaultDate when it is set.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using NHibernate.Linq;

namespace Forooshgah
{
    /// <summary>
    /// Both attributes name AsnadView as the mapping source rather than a table called Asnad, so
    /// each mapped property below corresponds to a column of that view.
    /// </summary>
    [EntityInfo(Name = "Asnad", View = "AsnadView")]
    [Table("AsnadView")]
    public class Asnad : EntityObject
    {
        
        	/// <summary>
        	/// T must derive from RadifSanadKala, and the caller picks the concrete row type. The
        	/// result is an IQueryable that runs only when enumerated, so any Where or OrderBy the
        	/// caller adds is composed into the same query. Rows are matched on SanadID, not on ID.
        	/// An instance whose SanadID is still 0 therefore asks for rows whose SanadID is 0.
        	/// </summary>
        	public virtual IQueryable<T> GetRadifha<T>() where T : RadifSanadKala
		{
		// Fetch loads each row's Kala and Vahed with the rows themselves, and ThenFetch extends
		// the Kala fetch to that Kala's Gorooh. Reading those navigation properties while
		// iterating then needs no further query per row. ThenFetch must directly follow the Kala
		// Fetch, because it chains onto the fetch just before it.
		return   NH.Linq<T>().Fetch(arg=>arg.Kala).ThenFetch(kala => kala.Gorooh).Fetch(arg=>arg.Vahed).WithSessionHandler().Where(radif => radif.SanadID == this.SanadID);
		}

        #region EntityProperties
        	/// <summary>
        	/// ID overrides the base EntityObject member and is marked as the identifier, the key
        	/// and a database-generated identity, so the database supplies its value on insert.
        	/// Until a value is assigned, it reads as the int default 0.
        	/// </summary>
        	private int _ID;
	[EntityPropertyInfo(Name = "ID", Identifier = true)]
	[Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), Required] 
	public override int ID
	{
		get
		{
			return _ID;
		}
		set
		{
			// The old value is captured before the field is overwritten so OnPropertyChanged
			// receives both values. There is no equality check, so assigning an unchanged value
			// still raises a notification. Every setter in this class follows the same three steps
			// in this order, and handlers reading the property see the new value.
			int oldValue = _ID;
			_ID = value;
			OnPropertyChanged("ID",oldValue,value);
		}
	}
	
	/// <summary>
	/// SanadID is a separate value from ID, and GetRadifha filters line rows on it.
	/// </summary>
	private int _SanadID;
	[EntityPropertyInfo(Name = "SanadID")]
	
	public virtual int SanadID
	{
		get
		{
			return _SanadID;
		}
		set
		{
			int oldValue = _SanadID;
			_SanadID = value;
			OnPropertyChanged("SanadID",oldValue,value);
		}
	}
	
	/// <summary>
	/// A nullable enum, where null means no value has been set. NoeSanadAvailable tests HasValue
	/// rather than comparing against any enum member.
	/// </summary>
	private Nullable<NoeSanad> _NoeSanad;
	[EntityPropertyInfo(Name = "NoeSanad")]
	
	public virtual Nullable<NoeSanad> NoeSanad
	{
		get
		{
			return _NoeSanad;
		}
		set
		{
			Nullable<NoeSanad> oldValue = _NoeSanad;
			_NoeSanad = value;
			OnPropertyChanged("NoeSanad",oldValue,value);
		}
	}
	
	private string _ShomarehSanad;
	[EntityPropertyInfo(Name = "ShomarehSanad")]
	
	public virtual string ShomarehSanad
	{
		get
		{
			return _ShomarehSanad;
		}
		set
		{
			string oldValue = _ShomarehSanad;
			_ShomarehSanad = value;
			OnPropertyChanged("ShomarehSanad",oldValue,value);
		}
	}
	
	private string _NoeForoosh;
	[EntityPropertyInfo(Name = "NoeForoosh")]
	
	public virtual string NoeForoosh
	{
		get
		{
			return _NoeForoosh;
		}
		set
		{
			string oldValue = _NoeForoosh;
			_NoeForoosh = value;
			OnPropertyChanged("NoeForoosh",oldValue,value);
		}
	}
	
	private Nullable<DateTime> _Tarikh;
	[EntityPropertyInfo(Name = "Tarikh")]
	
	public virtual Nullable<DateTime> Tarikh
	{
		get
		{
			return _Tarikh;
		}
		set
		{
			Nullable<DateTime> oldValue = _Tarikh;
			_Tarikh = value;
			OnPropertyChanged("Tarikh",oldValue,value);
		}
	}
	
	private string _TarikhShamsi;
	[EntityPropertyInfo(Name = "TarikhShamsi")]
	
	public virtual string TarikhShamsi
	{
		get
		{
			return _TarikhShamsi;
		}
		set
		{
			string oldValue = _TarikhShamsi;
			_TarikhShamsi = value;
			OnPropertyChanged("TarikhShamsi",oldValue,value);
		}
	}
	
	private string _NamTarafMoghabel;
	[EntityPropertyInfo(Name = "NamTarafMoghabel")]
	
	public virtual string NamTarafMoghabel
	{
		get
		{
			return _NamTarafMoghabel;
		}
		set
		{
			string oldValue = _NamTarafMoghabel;
			_NamTarafMoghabel = value;
			OnPropertyChanged("NamTarafMoghabel",oldValue,value);
		}
	}
	
	private Nullable<VazeyatTasvieh> _VazeyatTasvieh;
	[EntityPropertyInfo(Name = "VazeyatTasvieh")]
	
	public virtual Nullable<VazeyatTasvieh> VazeyatTasvieh
	{
		get
		{
			return _VazeyatTasvieh;
		}
		set
		{
			Nullable<VazeyatTasvieh> oldValue = _VazeyatTasvieh;
			_VazeyatTasvieh = value;
			OnPropertyChanged("VazeyatTasvieh",oldValue,value);
		}
	}
	
	/// <summary>
	/// The decimal totals JamBahayeKol, JamMaliat, JamAvarez, Mandeh and SarJam are non-nullable
	/// and start at 0. Nothing in this class computes them from the line rows; each one holds
	/// whatever value was assigned or mapped.
	/// </summary>
	private decimal _JamBahayeKol;
	[EntityPropertyInfo(Name = "JamBahayeKol")]
	
	public virtual decimal JamBahayeKol
	{
		get
		{
			return _JamBahayeKol;
		}
		set
		{
			decimal oldValue = _JamBahayeKol;
			_JamBahayeKol = value;
			OnPropertyChanged("JamBahayeKol",oldValue,value);
		}
	}
	
	private decimal _JamMaliat;
	[EntityPropertyInfo(Name = "JamMaliat")]
	
	public virtual decimal JamMaliat
	{
		get
		{
			return _JamMaliat;
		}
		set
		{
			decimal oldValue = _JamMaliat;
			_JamMaliat = value;
			OnPropertyChanged("JamMaliat",oldValue,value);
		}
	}
	
	private decimal _JamAvarez;
	[EntityPropertyInfo(Name = "JamAvarez")]
	
	public virtual decimal JamAvarez
	{
		get
		{
			return _JamAvarez;
		}
		set
		{
			decimal oldValue = _JamAvarez;
			_JamAvarez = value;
			OnPropertyChanged("JamAvarez",oldValue,value);
		}
	}
	
	private decimal _Mandeh;
	[EntityPropertyInfo(Name = "Mandeh")]
	
	public virtual decimal Mandeh
	{
		get
		{
			return _Mandeh;
		}
		set
		{
			decimal oldValue = _Mandeh;
			_Mandeh = value;
			OnPropertyChanged("Mandeh",oldValue,value);
		}
	}
	
	private decimal _SarJam;
	[EntityPropertyInfo(Name = "SarJam")]
	
	public virtual decimal SarJam
	{
		get
		{
			return _SarJam;
		}
		set
		{
			decimal oldValue = _SarJam;
			_SarJam = value;
			OnPropertyChanged("SarJam",oldValue,value);
		}
	}
	
	/// <summary>
	/// State is an int and OnvanState a separate string. This class never derives one from the
	/// other, so each is assigned independently.
	/// </summary>
	private int _State;
	[EntityPropertyInfo(Name = "State")]
	
	public virtual int State
	{
		get
		{
			return _State;
		}
		set
		{
			int oldValue = _State;
			_State = value;
			OnPropertyChanged("State",oldValue,value);
		}
	}
	
	private string _OnvanState;
	[EntityPropertyInfo(Name = "OnvanState")]
	
	public virtual string OnvanState
	{
		get
		{
			return _OnvanState;
		}
		set
		{
			string oldValue = _OnvanState;
			_OnvanState = value;
			OnPropertyChanged("OnvanState",oldValue,value);
		}
	}
	
	private string _OnvanNoeSanad;
	[EntityPropertyInfo(Name = "OnvanNoeSanad")]
	
	public virtual string OnvanNoeSanad
	{
		get
		{
			return _OnvanNoeSanad;
		}
		set
		{
			string oldValue = _OnvanNoeSanad;
			_OnvanNoeSanad = value;
			OnPropertyChanged("OnvanNoeSanad",oldValue,value);
		}
	}
	
	/// <summary>
	/// TarafMoghabelID and NamTarafMoghabel are independent properties, and no code here keeps the
	/// name in step with the id.
	/// </summary>
	private int _TarafMoghabelID;
	[EntityPropertyInfo(Name = "TarafMoghabelID")]
	
	public virtual int TarafMoghabelID
	{
		get
		{
			return _TarafMoghabelID;
		}
		set
		{
			int oldValue = _TarafMoghabelID;
			_TarafMoghabelID = value;
			OnPropertyChanged("TarafMoghabelID",oldValue,value);
		}
	}
	
	/// <summary>
	/// Nullable&lt;bool&gt; gives three states: null, false and true. IsClosedAvailable is true for
	/// both false and true.
	/// </summary>
	private Nullable<bool> _IsClosed;
	[EntityPropertyInfo(Name = "IsClosed")]
	
	public virtual Nullable<bool> IsClosed
	{
		get
		{
			return _IsClosed;
		}
		set
		{
			Nullable<bool> oldValue = _IsClosed;
			_IsClosed = value;
			OnPropertyChanged("IsClosed",oldValue,value);
		}
	}
	
	private int _DorehMaliID;
	[EntityPropertyInfo(Name = "DorehMaliID")]
	
	public virtual int DorehMaliID
	{
		get
		{
			return _DorehMaliID;
		}
		set
		{
			int oldValue = _DorehMaliID;
			_DorehMaliID = value;
			OnPropertyChanged("DorehMaliID",oldValue,value);
		}
	}
	
	private string _OnvanVazeyatSefaresh;
	[EntityPropertyInfo(Name = "OnvanVazeyatSefaresh")]
	
	public virtual string OnvanVazeyatSefaresh
	{
		get
		{
			return _OnvanVazeyatSefaresh;
		}
		set
		{
			string oldValue = _OnvanVazeyatSefaresh;
			_OnvanVazeyatSefaresh = value;
			OnPropertyChanged("OnvanVazeyatSefaresh",oldValue,value);
		}
	}
	
	private Nullable<VazeyatSefaresh> _AkharinVazeyatSefaresh;
	[EntityPropertyInfo(Name = "AkharinVazeyatSefaresh")]
	
	public virtual Nullable<VazeyatSefaresh> AkharinVazeyatSefaresh
	{
		get
		{
			return _AkharinVazeyatSefaresh;
		}
		set
		{
			Nullable<VazeyatSefaresh> oldValue = _AkharinVazeyatSefaresh;
			_AkharinVazeyatSefaresh = value;
			OnPropertyChanged("AkharinVazeyatSefaresh",oldValue,value);
		}
	}
	
	private int _SandooghdarID;
	[EntityPropertyInfo(Name = "SandooghdarID")]
	
	public virtual int SandooghdarID
	{
		get
		{
			return _SandooghdarID;
		}
		set
		{
			int oldValue = _SandooghdarID;
			_SandooghdarID = value;
			OnPropertyChanged("SandooghdarID",oldValue,value);
		}
	}
	
	private string _SandooghdarName;
	[EntityPropertyInfo(Name = "SandooghdarName")]
	
	public virtual string SandooghdarName
	{
		get
		{
			return _SandooghdarName;
		}
		set
		{
			string oldValue = _SandooghdarName;
			_SandooghdarName = value;
			OnPropertyChanged("SandooghdarName",oldValue,value);
		}
	}
	
	private int _AnbarID;
	[EntityPropertyInfo(Name = "AnbarID")]
	
	public virtual int AnbarID
	{
		get
		{
			return _AnbarID;
		}
		set
		{
			int oldValue = _AnbarID;
			_AnbarID = value;
			OnPropertyChanged("AnbarID",oldValue,value);
		}
	}
	
	private int _ShomarehMiz;
	[EntityPropertyInfo(Name = "ShomarehMiz")]
	
	public virtual int ShomarehMiz
	{
		get
		{
			return _ShomarehMiz;
		}
		set
		{
			int oldValue = _ShomarehMiz;
			_ShomarehMiz = value;
			OnPropertyChanged("ShomarehMiz",oldValue,value);
		}
	}
	
	/// <summary>
	/// The constructor seeds TarikhFactorAsli and TarikhEbtal, like Tarikh, from
	/// EntityObject.DefaultDate when that has a value.
	/// </summary>
	private Nullable<DateTime> _TarikhFactorAsli;
	[EntityPropertyInfo(Name = "TarikhFactorAsli")]
	
	public virtual Nullable<DateTime> TarikhFactorAsli
	{
		get
		{
			return _TarikhFactorAsli;
		}
		set
		{
			Nullable<DateTime> oldValue = _TarikhFactorAsli;
			_TarikhFactorAsli = value;
			OnPropertyChanged("TarikhFactorAsli",oldValue,value);
		}
	}
	
	private Nullable<DateTime> _TarikhEbtal;
	[EntityPropertyInfo(Name = "TarikhEbtal")]
	
	public virtual Nullable<DateTime> TarikhEbtal
	{
		get
		{
			return _TarikhEbtal;
		}
		set
		{
			Nullable<DateTime> oldValue = _TarikhEbtal;
			_TarikhEbtal = value;
			OnPropertyChanged("TarikhEbtal",oldValue,value);
		}
	}
	
	private int _PeykID;
	[EntityPropertyInfo(Name = "PeykID")]
	
	public virtual int PeykID
	{
		get
		{
			return _PeykID;
		}
		set
		{
			int oldValue = _PeykID;
			_PeykID = value;
			OnPropertyChanged("PeykID",oldValue,value);
		}
	}
	
	private Nullable<bool> _Biroonbar;
	[EntityPropertyInfo(Name = "Biroonbar")]
	
	public virtual Nullable<bool> Biroonbar
	{
		get
		{
			return _Biroonbar;
		}
		set
		{
			Nullable<bool> oldValue = _Biroonbar;
			_Biroonbar = value;
			OnPropertyChanged("Biroonbar",oldValue,value);
		}
	}
	
	/// <summary>
	/// TaxId, TaxReferenceNumber and TaxStatus are plain strings, and TaxSendStatus below is a
	/// three-state Nullable&lt;bool&gt;.
	/// </summary>
	private string _TaxId;
	[EntityPropertyInfo(Name = "TaxId")]
	
	public virtual string TaxId
	{
		get
		{
			return _TaxId;
		}
		set
		{
			string oldValue = _TaxId;
			_TaxId = value;
			OnPropertyChanged("TaxId",oldValue,value);
		}
	}
	
	private string _TaxReferenceNumber;
	[EntityPropertyInfo(Name = "TaxReferenceNumber")]
	
	public virtual string TaxReferenceNumber
	{
		get
		{
			return _TaxReferenceNumber;
		}
		set
		{
			string oldValue = _TaxReferenceNumber;
			_TaxReferenceNumber = value;
			OnPropertyChanged("TaxReferenceNumber",oldValue,value);
		}
	}
	
	private string _TaxStatus;
	[EntityPropertyInfo(Name = "TaxStatus")]
	
	public virtual string TaxStatus
	{
		get
		{
			return _TaxStatus;
		}
		set
		{
			string oldValue = _TaxStatus;
			_TaxStatus = value;
			OnPropertyChanged("TaxStatus",oldValue,value);
		}
	}
	
	private Nullable<bool> _TaxSendStatus;
	[EntityPropertyInfo(Name = "TaxSendStatus")]
	
	public virtual Nullable<bool> TaxSendStatus
	{
		get
		{
			return _TaxSendStatus;
		}
		set
		{
			Nullable<bool> oldValue = _TaxSendStatus;
			_TaxSendStatus = value;
			OnPropertyChanged("TaxSendStatus",oldValue,value);
		}
	}
	
	private int _ShobehID;
	[EntityPropertyInfo(Name = "ShobehID")]
	
	public virtual int ShobehID
	{
		get
		{
			return _ShobehID;
		}
		set
		{
			int oldValue = _ShobehID;
			_ShobehID = value;
			OnPropertyChanged("ShobehID",oldValue,value);
		}
	}
	
	private Nullable<bool> _IsEtebari;
	[EntityPropertyInfo(Name = "IsEtebari")]
	
	public virtual Nullable<bool> IsEtebari
	{
		get
		{
			return _IsEtebari;
		}
		set
		{
			Nullable<bool> oldValue = _IsEtebari;
			_IsEtebari = value;
			OnPropertyChanged("IsEtebari",oldValue,value);
		}
	}
	
	/// <summary>
	/// Each Available getter recomputes its result from the current property value on every call,
	/// and nothing is cached. It reads through the virtual property, so an override of the property
	/// changes the result as well.
	/// </summary>
	public virtual bool SanadIDAvailable
	{
		get
		{
			return SanadID != 0;
		}
	}
	
	public virtual bool NoeSanadAvailable
	{
		get
		{
			return NoeSanad.HasValue;
		}
	}
	
	public virtual bool ShomarehSanadAvailable
	{
		get
		{
			// Only null counts as missing here. Any non-null string counts as available, whatever
			// its content.
			return ShomarehSanad != null;
		}
	}
	
	public virtual bool NoeForooshAvailable
	{
		get
		{
			return NoeForoosh != null;
		}
	}
	
	public virtual bool TarikhAvailable
	{
		get
		{
			return Tarikh.HasValue;
		}
	}
	
	public virtual bool TarikhShamsiAvailable
	{
		get
		{
			return TarikhShamsi != null;
		}
	}
	
	public virtual bool NamTarafMoghabelAvailable
	{
		get
		{
			return NamTarafMoghabel != null;
		}
	}
	
	public virtual bool VazeyatTasviehAvailable
	{
		get
		{
			return VazeyatTasvieh.HasValue;
		}
	}
	
	public virtual bool JamBahayeKolAvailable
	{
		get
		{
			// A real total of 0 cannot be told apart from an unset one: with JamBahayeKol = 0m
			// this returns false, and with 12.5m it returns true.
			return JamBahayeKol != decimal.Zero;
		}
	}
	
	public virtual bool JamMaliatAvailable
	{
		get
		{
			return JamMaliat != decimal.Zero;
		}
	}
	
	public virtual bool JamAvarezAvailable
	{
		get
		{
			return JamAvarez != decimal.Zero;
		}
	}
	
	public virtual bool MandehAvailable
	{
		get
		{
			return Mandeh != decimal.Zero;
		}
	}
	
	public virtual bool SarJamAvailable
	{
		get
		{
			return SarJam != decimal.Zero;
		}
	}
	
	public virtual bool StateAvailable
	{
		get
		{
			// A State of 0 reads as unavailable, so 0 cannot serve as a meaningful state for
			// callers that rely on this check.
			return State != 0;
		}
	}
	
	public virtual bool OnvanStateAvailable
	{
		get
		{
			return OnvanState != null;
		}
	}
	
	public virtual bool OnvanNoeSanadAvailable
	{
		get
		{
			return OnvanNoeSanad != null;
		}
	}
	
	public virtual bool TarafMoghabelIDAvailable
	{
		get
		{
			return TarafMoghabelID != 0;
		}
	}
	
	public virtual bool IsClosedAvailable
	{
		get
		{
			// This tests only for presence: IsClosed = false still yields true.
			return IsClosed.HasValue;
		}
	}
	
	public virtual bool DorehMaliIDAvailable
	{
		get
		{
			return DorehMaliID != 0;
		}
	}
	
	public virtual bool OnvanVazeyatSefareshAvailable
	{
		get
		{
			return OnvanVazeyatSefaresh != null;
		}
	}
	
	public virtual bool AkharinVazeyatSefareshAvailable
	{
		get
		{
			return AkharinVazeyatSefaresh.HasValue;
		}
	}
	
	public virtual bool SandooghdarIDAvailable
	{
		get
		{
			return SandooghdarID != 0;
		}
	}
	
	public virtual bool SandooghdarNameAvailable
	{
		get
		{
			return SandooghdarName != null;
		}
	}
	
	public virtual bool AnbarIDAvailable
	{
		get
		{
			return AnbarID != 0;
		}
	}
	
	public virtual bool ShomarehMizAvailable
	{
		get
		{
			return ShomarehMiz != 0;
		}
	}
	
	public virtual bool TarikhFactorAsliAvailable
	{
		get
		{
			return TarikhFactorAsli.HasValue;
		}
	}
	
	public virtual bool TarikhEbtalAvailable
	{
		get
		{
			// After construction with EntityObject.DefaultDate set, this already returns true even
			// though no caller assigned TarikhEbtal.
			return TarikhEbtal.HasValue;
		}
	}
	
	public virtual bool PeykIDAvailable
	{
		get
		{
			return PeykID != 0;
		}
	}
	
	public virtual bool BiroonbarAvailable
	{
		get
		{
			return Biroonbar.HasValue;
		}
	}
	
	public virtual bool TaxIdAvailable
	{
		get
		{
			return TaxId != null;
		}
	}
	
	public virtual bool TaxReferenceNumberAvailable
	{
		get
		{
			return TaxReferenceNumber != null;
		}
	}
	
	public virtual bool TaxStatusAvailable
	{
		get
		{
			return TaxStatus != null;
		}
	}
	
	public virtual bool TaxSendStatusAvailable
	{
		get
		{
			return TaxSendStatus.HasValue;
		}
	}
	
	public virtual bool ShobehIDAvailable
	{
		get
		{
			return ShobehID != 0;
		}
	}
	
	public virtual bool IsEtebariAvailable
	{
		get
		{
			return IsEtebari.HasValue;
		}
	}
	
        #endregion
        /// <summary>
        /// Returns the decimal text of ID: ID 42 gives "42", and an instance whose ID is still 0
        /// gives "0".
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        /// <summary>
        /// DefaultDate is read once here, so later changes to it do not affect instances already
        /// built. The three assignments go through the setters, so OnPropertyChanged fires three
        /// times with an old value of null. If DefaultDate is null, all three dates stay null and
        /// their Available properties return false.
        /// </summary>
        public Asnad()
        {
            if (EntityObject.DefaultDate.HasValue)
            {
                this.Tarikh = EntityObject.DefaultDate;
                this.TarikhFactorAsli = EntityObject.DefaultDate;
                this.TarikhEbtal = EntityObject.DefaultDate;
            }
        }
    }
}
