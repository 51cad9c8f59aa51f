/*
 * Maps one row of the AsnadAnbarView view to an entity whose setters store the value and then
 * report the old and new value through OnPropertyChanged. GetRadifha returns a deferred query for
 * line rows whose SanadID equals this entity's SanadID. It eager-fetches only Kala and Vahed, not
 * Kala's Gorooh. Each mapped field except ID has an Available property that counts 0, decimal zero
 * or null as absent. The constructor seeds only Tarikh from EntityObject.DefaultDate.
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
    /// Both attributes point the mapping at AsnadAnbarView, so each mapped property corresponds to
    /// a column of that view.
    /// </summary>
    [EntityInfo(Name = "AsnadAnbar", View = "AsnadAnbarView")]
    [Table("AsnadAnbarView")]
    public class AsnadAnbar : EntityObject
    {
        
        	/// <summary>
        	/// The filter works like the one in Asnad: rows are matched on SanadID rather than ID,
        	/// and the query runs only when enumerated. Gorooh is not fetched here, so code that
        	/// reads Kala.Gorooh on these rows gets nothing preloaded for it by this query.
        	/// </summary>
        	public virtual IQueryable<T> GetRadifha<T>() where T : RadifSanadKala
		{
		return   NH.Linq<T>().Fetch(arg=>arg.Kala).Fetch(arg=>arg.Vahed).WithSessionHandler().Where(radif => radif.SanadID == this.SanadID);
		}

        #region EntityProperties
        	/// <summary>
        	/// The database generates ID on insert, and it reads 0 until a value is assigned.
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
			// Capturing the old value before overwriting lets OnPropertyChanged report both
			// values. No equality check is made, so reassigning the same value still notifies, and
			// every setter below repeats this order.
			int oldValue = _ID;
			_ID = value;
			OnPropertyChanged("ID",oldValue,value);
		}
	}
	
	/// <summary>
	/// GetRadifha filters line rows on this value, not on ID.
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
	
	/// <summary>
	/// NoeSanadAnbarID is a plain int, so an unset value reads as 0 and NoeSanadAnbarIDAvailable
	/// returns false for it.
	/// </summary>
	private int _NoeSanadAnbarID;
	[EntityPropertyInfo(Name = "NoeSanadAnbarID")]
	
	public virtual int NoeSanadAnbarID
	{
		get
		{
			return _NoeSanadAnbarID;
		}
		set
		{
			int oldValue = _NoeSanadAnbarID;
			_NoeSanadAnbarID = value;
			OnPropertyChanged("NoeSanadAnbarID",oldValue,value);
		}
	}
	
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
	
	private string _Tozihat;
	[EntityPropertyInfo(Name = "Tozihat")]
	
	public virtual string Tozihat
	{
		get
		{
			return _Tozihat;
		}
		set
		{
			string oldValue = _Tozihat;
			_Tozihat = value;
			OnPropertyChanged("Tozihat",oldValue,value);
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
	
	/// <summary>
	/// AnbarID and AnbarMaghsadID are independent ints, and this class does not check whether they
	/// differ.
	/// </summary>
	private int _AnbarMaghsadID;
	[EntityPropertyInfo(Name = "AnbarMaghsadID")]
	
	public virtual int AnbarMaghsadID
	{
		get
		{
			return _AnbarMaghsadID;
		}
		set
		{
			int oldValue = _AnbarMaghsadID;
			_AnbarMaghsadID = value;
			OnPropertyChanged("AnbarMaghsadID",oldValue,value);
		}
	}
	
	/// <summary>
	/// SarJam is not computed from line rows here. A stored total of 0m makes SarJamAvailable
	/// false, the same as an unset one.
	/// </summary>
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
	
	/// <summary>
	/// Each Available getter recomputes from the current value on every call. Ints and decimals
	/// count zero as absent, strings count only null as absent, and Tarikh uses HasValue.
	/// </summary>
	public virtual bool SanadIDAvailable
	{
		get
		{
			return SanadID != 0;
		}
	}
	
	public virtual bool ShomarehSanadAvailable
	{
		get
		{
			return ShomarehSanad != null;
		}
	}
	
	public virtual bool TarikhShamsiAvailable
	{
		get
		{
			return TarikhShamsi != null;
		}
	}
	
	public virtual bool OnvanNoeSanadAvailable
	{
		get
		{
			return OnvanNoeSanad != null;
		}
	}
	
	public virtual bool OnvanStateAvailable
	{
		get
		{
			return OnvanState != null;
		}
	}
	
	public virtual bool TarikhAvailable
	{
		get
		{
			return Tarikh.HasValue;
		}
	}
	
	public virtual bool NoeSanadAnbarIDAvailable
	{
		get
		{
			return NoeSanadAnbarID != 0;
		}
	}
	
	public virtual bool StateAvailable
	{
		get
		{
			return State != 0;
		}
	}
	
	public virtual bool DorehMaliIDAvailable
	{
		get
		{
			return DorehMaliID != 0;
		}
	}
	
	public virtual bool TozihatAvailable
	{
		get
		{
			return Tozihat != null;
		}
	}
	
	public virtual bool AnbarIDAvailable
	{
		get
		{
			return AnbarID != 0;
		}
	}
	
	public virtual bool AnbarMaghsadIDAvailable
	{
		get
		{
			return AnbarMaghsadID != 0;
		}
	}
	
	public virtual bool SarJamAvailable
	{
		get
		{
			return SarJam != decimal.Zero;
		}
	}
	
	public virtual bool ShobehIDAvailable
	{
		get
		{
			return ShobehID != 0;
		}
	}
	
        #endregion
        /// <summary>
        /// Returns the decimal text of ID, for example "7" for ID 7, and "0" before an ID is
        /// assigned.
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        /// <summary>
        /// DefaultDate is read once here. When it has a value, Tarikh is set through its setter,
        /// which raises one change notification with an old value of null. Otherwise Tarikh stays
        /// null.
        /// </summary>
        public AsnadAnbar()
        {
            if (EntityObject.DefaultDate.HasValue)
            {
                this.Tarikh = EntityObject.DefaultDate;
            }

        }
    }
}
