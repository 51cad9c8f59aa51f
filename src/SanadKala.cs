/*
 * Keeps a Sanad subtype's header totals in step with its rows in Radifha, and moves per-Kala,
 * per-Anbar MojoodiAnbar quantities when a document is re-confirmed or cancelled. Each mapped
 * setter keeps the old value and calls OnPropertyChanged. CalculateProperties, given the name of a
 * changed property, recomputes the totals that depend on it, so row sums feed JamBahayeKol,
 * JamMaliat and JamAvarez, which feed SarJam and then Mandeh. BeforeConfirm and Ebtal pass every
 * row through UpdateMaster, whose callback calls IncreaseMojoodi or DecreaseMojoodi. Factory
 * helpers build Pardakht, Daryaft and SanadTasvieh documents tied to this one. CustomValidate
 * checks the active DorehMali, linked return documents and row stock.
 */
namespace Forooshgah
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using NHibernate.Linq;
  using Commons.Database;
  using Commons.Foundation;
  using Mercury.Framework;
  using Mercury.Json;
  using Commons.Reactive;
  using Commons.Reactive.ObserverProviders;
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using System.ComponentModel.DataAnnotations.Schema;
  
	/// <summary>
	/// No setter compares the old and new values before notifying, so assigning an unchanged value
	/// still calls OnPropertyChanged with equal old and new arguments.
	/// </summary>
	[EntityInfo( Name = "SanadKala" )]
	public class SanadKala : Sanad
	{
		/// <summary>
		/// Starts as true to match the DefaultValue(true) attribute on the property; AfterCreation
		/// then replaces it with false or the SanadSettings value.
		/// </summary>
		private bool? _EhtesabMaliat = true;
		private bool? _EhtesabAvarez = true;
		private Anbar _Anbar;
		/// <summary>
		/// Lazily built wrapper over _PersistentDaryaftPardakhts, created on the first read of
		/// DaryaftPardakhts or by its setter.
		/// </summary>
		private Commons.Reactive.EList<AsnadDaryaftPardakhtForFactor> _DaryaftPardakhts;
		private Decimal _JamBahayeKol;
		private Decimal _JamAvarez;
		private Decimal _JamMaliat;
		private Decimal _MablaghTakhfif;
		private Decimal _KerayehHaml;
		private Decimal _SarJam;
		private DateTime? _TarikhTasvieh;
		private VazeyatTasvieh? _VazeyatTasvieh;
		private Decimal _MablaghTasvieh;
		private Decimal _Mandeh;
		/// <summary>
		/// Raw sum of row Maliat. JamMaliat copies it only while EhtesabMaliat is true.
		/// </summary>
		private Decimal _JamMaliatMohasebehShodeh;
		private Decimal _JamAvarezMohasebehShodeh;
		/// <summary>
		/// Holds SarJam minus SarJamMohasebehShodeh: the amount that rounding added or removed, or
		/// 0 when no rounding applies.
		/// </summary>
		private Decimal _KhordehPool;
		private Decimal _SarJamMohasebehShodeh;
		private bool? _MohasebehKhordehPool;
		private Decimal _SarJamKalahayeMashmoolMaliat;
		private Decimal _SarJamKalahayeMoafAzMaliat;
		private Decimal _SarJamKalahayeMashmoolAvarez;
		private Decimal _SarJamKalahayeMoafAzAvarez;
		/// <summary>
		/// Set by AfterCreation to -1, 1 or 0 from the concrete document type.
		/// </summary>
		private Int32 _Voroodi;
		private Decimal _JamBahayeKolKhadamat;
		/// <summary>
		/// These two are snapshots written only by Ebtal, just before SarJam is zeroed.
		/// </summary>
		private Decimal _SarJamGhabli;
		private Decimal _MandehGhabli;
		private Decimal _JamGhablAzKasrVaEzafeh;
		private Decimal _JamBahayeKolKalaVaKhadamat;
		private Decimal _MandehKol;
		private Decimal _SarJamArzi;
		private Int32 _ShomarehMiz;
		private Karmand _Peyk;
		private bool? _IsEtebari;
		/// <summary>
		/// Typed view over base.Radifha, created on first read of Radifha.
		/// </summary>
		private Commons.Reactive.EList<RadifSanadKala> _Radifha;
		/// <summary>
		/// Set to true by UpdateMaster once every row has been passed to its callback.
		/// </summary>
		private bool? _MasterUpdated;
		
		/// <summary>
		/// A required many-to-one reference whose setter also keeps the AnbarID key column in step.
		/// </summary>
		[ Mercury.Framework.EntityPropertyInfo( Name = "Anbar",  ManyToOneColumns="AnbarID" ) ]
		[ System.ComponentModel.DataAnnotations.Required ]
		public virtual Anbar Anbar
		{
			get { return _Anbar;}
			set
			{
				var oldValue = _Anbar;
				_Anbar = value;
				     // While EntityObject.ForeignKeyInsertUpdate is true the key is left as it
				     // was, so AnbarID may differ from Anbar.ID until the key is written some
				     // other way; otherwise a null Anbar sets AnbarID to null.
				     if ( !EntityObject.ForeignKeyInsertUpdate ) { if(_Anbar != null) AnbarID = 	_Anbar.ID; else AnbarID = default(Int32?);		}
				Validate_Entity("Anbar", Anbar);		OnPropertyChanged( "Anbar", oldValue, value );
			}
		}
			
		/// <summary>
		/// Written by CalculateJamBahayeKol. When it changes, CalculateProperties recomputes
		/// JamBahayeKolKalaVaKhadamat, SarJamMohasebehShodeh and SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamBahayeKol")]
		public virtual decimal JamBahayeKol
		{
			get
			{ return _JamBahayeKol; }
			set
			{
				var oldValue = _JamBahayeKol;
				_JamBahayeKol = value;
				OnPropertyChanged("JamBahayeKol", oldValue, value);
			}
		}
		
		/// <summary>
		/// Written by CalculateJamAvarez; it is one of the inputs to SarJamMohasebehShodeh and
		/// SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamAvarez")]
		public virtual decimal JamAvarez
		{
			get
			{ return _JamAvarez; }
			set
			{
				var oldValue = _JamAvarez;
				_JamAvarez = value;
				OnPropertyChanged("JamAvarez", oldValue, value);
			}
		}
		
		/// <summary>
		/// Written by CalculateJamMaliat; it is one of the inputs to SarJamMohasebehShodeh and
		/// SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamMaliat")]
		public virtual decimal JamMaliat
		{
			get
			{ return _JamMaliat; }
			set
			{
				var oldValue = _JamMaliat;
				_JamMaliat = value;
				OnPropertyChanged("JamMaliat", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sum of row Takhfif, recomputed when Radifha changes.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "MablaghTakhfif")]
		public virtual decimal MablaghTakhfif
		{
			get
			{ return _MablaghTakhfif; }
			set
			{
				var oldValue = _MablaghTakhfif;
				_MablaghTakhfif = value;
				OnPropertyChanged("MablaghTakhfif", oldValue, value);
			}
		}
		
		/// <summary>
		/// Not derived in this class. A change to it recomputes SarJamMohasebehShodeh and SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "KerayehHaml")]
		public virtual decimal KerayehHaml
		{
			get
			{ return _KerayehHaml; }
			set
			{
				var oldValue = _KerayehHaml;
				_KerayehHaml = value;
				OnPropertyChanged("KerayehHaml", oldValue, value);
			}
		}
		
		/// <summary>
		/// Output of CalculateSarJam. A change to it recomputes Mandeh and MandehKol, and
		/// ValidateTakhfif uses it as the ceiling for an amount-based Takhfif.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJam")]
		public virtual decimal SarJam
		{
			get
			{ return _SarJam; }
			set
			{
				var oldValue = _SarJam;
				_SarJam = value;
				OnPropertyChanged("SarJam", oldValue, value);
			}
		}
		
		/// <summary>
		/// The constructor sets it from EntityObject.DefaultDate when that value is present.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "TarikhTasvieh")]
		public virtual DateTime? TarikhTasvieh
		{
			get
			{ return _TarikhTasvieh; }
			set
			{
				var oldValue = _TarikhTasvieh;
				_TarikhTasvieh = value;
				OnPropertyChanged("TarikhTasvieh", oldValue, value);
			}
		}
		
		/// <summary>
		/// AfterCreation and Ebtal set it. TasviehGoroohiFunc accepts a document only while it
		/// holds TasviehNashodeh.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "VazeyatTasvieh")]
		public virtual VazeyatTasvieh? VazeyatTasvieh
		{
			get
			{ return _VazeyatTasvieh; }
			set
			{
				var oldValue = _VazeyatTasvieh;
				_VazeyatTasvieh = value;
				OnPropertyChanged("VazeyatTasvieh", oldValue, value);
			}
		}
		
		/// <summary>
		/// A change to it recomputes Mandeh.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "MablaghTasvieh")]
		public virtual decimal MablaghTasvieh
		{
			get
			{ return _MablaghTasvieh; }
			set
			{
				var oldValue = _MablaghTasvieh;
				_MablaghTasvieh = value;
				OnPropertyChanged("MablaghTasvieh", oldValue, value);
			}
		}
		
		/// <summary>
		/// Derived as SarJam minus MablaghTasvieh; for example, 1,000 - 400 gives 600. The cash
		/// helpers and Ebtal read it.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "Mandeh")]
		public virtual decimal Mandeh
		{
			get
			{ return _Mandeh; }
			set
			{
				var oldValue = _Mandeh;
				_Mandeh = value;
				OnPropertyChanged("Mandeh", oldValue, value);
			}
		}
		
		/// <summary>
		/// Only the value true turns Maliat on; null and false both act as off in
		/// CalculateJamMaliat and in the Mashmool/Moaf split.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "EhtesabMaliat")]
		[DefaultValue(true)]
		public virtual bool? EhtesabMaliat
		{
			get
			{ return _EhtesabMaliat; }
			set
			{
				var oldValue = _EhtesabMaliat;
				_EhtesabMaliat = value;
				OnPropertyChanged("EhtesabMaliat", oldValue, value);
			}
		}
		
		/// <summary>
		/// Only the value true turns Avarez on; null and false both act as off.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "EhtesabAvarez")]
		[DefaultValue(true)]
		public virtual bool? EhtesabAvarez
		{
			get
			{ return _EhtesabAvarez; }
			set
			{
				var oldValue = _EhtesabAvarez;
				_EhtesabAvarez = value;
				OnPropertyChanged("EhtesabAvarez", oldValue, value);
			}
		}
		
		/// <summary>
		/// Written by CalculateJamMaliatMohasebehShodeh from every row, whether or not the row has
		/// a Kala.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamMaliatMohasebehShodeh")]
		public virtual decimal JamMaliatMohasebehShodeh
		{
			get
			{ return _JamMaliatMohasebehShodeh; }
			set
			{
				var oldValue = _JamMaliatMohasebehShodeh;
				_JamMaliatMohasebehShodeh = value;
				OnPropertyChanged("JamMaliatMohasebehShodeh", oldValue, value);
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "JamAvarezMohasebehShodeh")]
		public virtual decimal JamAvarezMohasebehShodeh
		{
			get
			{ return _JamAvarezMohasebehShodeh; }
			set
			{
				var oldValue = _JamAvarezMohasebehShodeh;
				_JamAvarezMohasebehShodeh = value;
				OnPropertyChanged("JamAvarezMohasebehShodeh", oldValue, value);
			}
		}
		
		/// <summary>
		/// Written only by CalculateSarJam. It is negative when rounding lowered SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "KhordehPool")]
		public virtual decimal KhordehPool
		{
			get
			{ return _KhordehPool; }
			set
			{
				var oldValue = _KhordehPool;
				_KhordehPool = value;
				OnPropertyChanged("KhordehPool", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sum of the unrounded inputs. CalculateSarJam rounds this value into SarJam.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamMohasebehShodeh")]
		public virtual decimal SarJamMohasebehShodeh
		{
			get
			{ return _SarJamMohasebehShodeh; }
			set
			{
				var oldValue = _SarJamMohasebehShodeh;
				_SarJamMohasebehShodeh = value;
				OnPropertyChanged("SarJamMohasebehShodeh", oldValue, value);
			}
		}
		
		/// <summary>
		/// Per-document switch for rounding. CalculateSarJam also requires the global SanadSettings
		/// flag and a non-zero digit count.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "MohasebehKhordehPool")]
		public virtual bool? MohasebehKhordehPool
		{
			get
			{ return _MohasebehKhordehPool; }
			set
			{
				var oldValue = _MohasebehKhordehPool;
				_MohasebehKhordehPool = value;
				OnPropertyChanged("MohasebehKhordehPool", oldValue, value);
			}
		}
		
		/// <summary>
		/// When EhtesabMaliat is not true this becomes 0, and all of the rows' BahayeKol is counted
		/// in SarJamKalahayeMoafAzMaliat.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamKalahayeMashmoolMaliat")]
		public virtual decimal SarJamKalahayeMashmoolMaliat
		{
			get
			{ return _SarJamKalahayeMashmoolMaliat; }
			set
			{
				var oldValue = _SarJamKalahayeMashmoolMaliat;
				_SarJamKalahayeMashmoolMaliat = value;
				OnPropertyChanged("SarJamKalahayeMashmoolMaliat", oldValue, value);
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamKalahayeMoafAzMaliat")]
		public virtual decimal SarJamKalahayeMoafAzMaliat
		{
			get
			{ return _SarJamKalahayeMoafAzMaliat; }
			set
			{
				var oldValue = _SarJamKalahayeMoafAzMaliat;
				_SarJamKalahayeMoafAzMaliat = value;
				OnPropertyChanged("SarJamKalahayeMoafAzMaliat", oldValue, value);
			}
		}
		
		/// <summary>
		/// When EhtesabAvarez is not true this becomes 0, and all of the rows' BahayeKol is counted
		/// in SarJamKalahayeMoafAzAvarez.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamKalahayeMashmoolAvarez")]
		public virtual decimal SarJamKalahayeMashmoolAvarez
		{
			get
			{ return _SarJamKalahayeMashmoolAvarez; }
			set
			{
				var oldValue = _SarJamKalahayeMashmoolAvarez;
				_SarJamKalahayeMashmoolAvarez = value;
				OnPropertyChanged("SarJamKalahayeMashmoolAvarez", oldValue, value);
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamKalahayeMoafAzAvarez")]
		public virtual decimal SarJamKalahayeMoafAzAvarez
		{
			get
			{ return _SarJamKalahayeMoafAzAvarez; }
			set
			{
				var oldValue = _SarJamKalahayeMoafAzAvarez;
				_SarJamKalahayeMoafAzAvarez = value;
				OnPropertyChanged("SarJamKalahayeMoafAzAvarez", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sign of stock movement for this document type: -1, 1 or 0, as assigned in AfterCreation.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "Voroodi")]
		public virtual int Voroodi
		{
			get
			{ return _Voroodi; }
			set
			{
				var oldValue = _Voroodi;
				_Voroodi = value;
				OnPropertyChanged("Voroodi", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sum of BahayeKol over rows whose Kala has Khedmat true; it is added to
		/// SarJamMohasebehShodeh together with JamBahayeKol.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamBahayeKolKhadamat")]
		public virtual decimal JamBahayeKolKhadamat
		{
			get
			{ return _JamBahayeKolKhadamat; }
			set
			{
				var oldValue = _JamBahayeKolKhadamat;
				_JamBahayeKolKhadamat = value;
				OnPropertyChanged("JamBahayeKolKhadamat", oldValue, value);
			}
		}
		
		/// <summary>
		/// Value of SarJam at the moment Ebtal ran.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamGhabli")]
		public virtual decimal SarJamGhabli
		{
			get
			{ return _SarJamGhabli; }
			set
			{
				var oldValue = _SarJamGhabli;
				_SarJamGhabli = value;
				OnPropertyChanged("SarJamGhabli", oldValue, value);
			}
		}
		
		/// <summary>
		/// Value of Mandeh at the moment Ebtal ran.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "MandehGhabli")]
		public virtual decimal MandehGhabli
		{
			get
			{ return _MandehGhabli; }
			set
			{
				var oldValue = _MandehGhabli;
				_MandehGhabli = value;
				OnPropertyChanged("MandehGhabli", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sum over rows of BahayeVahed × Meghdar; rows of 2 × 50 and 3 × 10 give 130.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "JamGhablAzKasrVaEzafeh")]
		public virtual decimal JamGhablAzKasrVaEzafeh
		{
			get
			{ return _JamGhablAzKasrVaEzafeh; }
			set
			{
				var oldValue = _JamGhablAzKasrVaEzafeh;
				_JamGhablAzKasrVaEzafeh = value;
				OnPropertyChanged("JamGhablAzKasrVaEzafeh", oldValue, value);
			}
		}
		
	  /// <summary>
	  /// Not mapped, so it is not stored. It is recomputed only when JamBahayeKol or
	  /// JamBahayeKolKhadamat change.
	  /// </summary>
	  [System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public virtual decimal JamBahayeKolKalaVaKhadamat
		{
			get
			{ return _JamBahayeKolKalaVaKhadamat; }
			set
			{
				var oldValue = _JamBahayeKolKalaVaKhadamat;
				_JamBahayeKolKalaVaKhadamat = value;
				OnPropertyChanged("JamBahayeKolKalaVaKhadamat", oldValue, value);
			}
		}
		
	  /// <summary>
	  /// Not mapped; CalculateMandehKol copies SarJam into it.
	  /// </summary>
	  [System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public virtual decimal MandehKol
		{
			get
			{ return _MandehKol; }
			set
			{
				var oldValue = _MandehKol;
				_MandehKol = value;
				OnPropertyChanged("MandehKol", oldValue, value);
			}
		}
		
		/// <summary>
		/// Sum of row BahayeKolArzi, recomputed when Radifha changes.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "SarJamArzi")]
		public virtual decimal SarJamArzi
		{
			get
			{ return _SarJamArzi; }
			set
			{
				var oldValue = _SarJamArzi;
				_SarJamArzi = value;
				OnPropertyChanged("SarJamArzi", oldValue, value);
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "ShomarehMiz")]
		public virtual int ShomarehMiz
		{
			get
			{ return _ShomarehMiz; }
			set
			{
				var oldValue = _ShomarehMiz;
				_ShomarehMiz = value;
				OnPropertyChanged("ShomarehMiz", oldValue, value);
			}
		}
		
		/// <summary>
		/// Same key syncing as Anbar, writing PeykID, but without the Validate_Entity call.
		/// </summary>
		[Mercury.Framework.EntityPropertyInfo(Name = "Peyk",  ManyToOneColumns="PeykID" )]
		public virtual Karmand Peyk
		{
			get { return _Peyk;}
			set
			{
				var oldValue = _Peyk;
				_Peyk = value;
				     if ( !EntityObject.ForeignKeyInsertUpdate ) { if(_Peyk != null) PeykID = 	_Peyk.ID; else PeykID = default(Int32?);		}
				OnPropertyChanged( "Peyk", oldValue, value );
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "IsEtebari")]
		public virtual bool? IsEtebari
		{
			get
			{ return _IsEtebari; }
			set
			{
				var oldValue = _IsEtebari;
				_IsEtebari = value;
				OnPropertyChanged("IsEtebari", oldValue, value);
			}
		}
		
		/// <summary>
		/// Typed view of base.Radifha, and the collection whose changes drive most of
		/// CalculateProperties.
		/// </summary>
		public virtual EList<RadifSanadKala> Radifha
		{
			get
			{
				// The first read builds the typed list from base.Radifha and keeps it, so later
				// reads return the same instance.
				if(_Radifha == null)
        _Radifha = base.Radifha.Cast<RadifSanadKala>(true);
				return _Radifha;
			}
			set
			{
				// The getter itself creates _Radifha, so any read of Radifha before this
				// assignment makes the setter throw.
				if(_Radifha != null)
          throw new ApplicationException("This property isn't updatable after initialization");
				_Radifha = value;
				// base.Radifha is rebuilt from the new list so that the base class and this view
				// start from the same rows.
				base.Radifha = _Radifha.OfType<RadifSanad>(false);
				OnCollectionChanged("Radifha", Radifha);
			}
		}
		
		[Mercury.Framework.EntityPropertyInfo(Name = "MasterUpdated")]
		public virtual bool? MasterUpdated
		{
			get
			{ return _MasterUpdated; }
			set
			{
				var oldValue = _MasterUpdated;
				_MasterUpdated = value;
				OnPropertyChanged("MasterUpdated", oldValue, value);
			}
		}

		/// <summary>
		/// Key column for Anbar. The Anbar setter writes it unless ForeignKeyInsertUpdate is set.
		/// </summary>
		[ Mercury.Framework.EntityPropertyInfo( Name = "AnbarID", IsForeignKeyProperty = true ) ]
		public virtual Int32? AnbarID { get; set; }

		[ Mercury.Framework.EntityPropertyInfo( Name = "PeykID", IsForeignKeyProperty = true ) ]
		public virtual Int32? PeykID { get; set; }     

		/// <summary>
		/// Set by PardakhtNaghdiFunc and DaryaftNaghdiFunc. AfterSave saves it when its Majmoo is
		/// not zero.
		/// </summary>
		public virtual SanadDaryaftPardakht SanadDaryaftPardakht { get; set; }
		
		/// <summary>
		/// Mapped collection, keyed by the FactorID column; DaryaftPardakhts wraps it with change
		/// events.
		/// </summary>
		private IList<AsnadDaryaftPardakhtForFactor> _PersistentDaryaftPardakhts = new List<AsnadDaryaftPardakhtForFactor>();
		
		[Mercury.Framework.EntityPropertyInfo(Name = "DaryaftPardakhts", KeyColumns = "FactorID")]
		public virtual IList<AsnadDaryaftPardakhtForFactor> PersistentDaryaftPardakhts
		{
			get
			{
				return _PersistentDaryaftPardakhts;
			}
			set
			{
					_PersistentDaryaftPardakhts = value;
			}
		}
		
		/// <summary>
		/// Same set-once pattern as Radifha. Both the getter and the setter subscribe
		/// DaryaftPardakhtsChanged to the list.
		/// </summary>
		public virtual EList<AsnadDaryaftPardakhtForFactor> DaryaftPardakhts
		{
			get
			{
				if (_DaryaftPardakhts == null)
				{
					// Created from the persistent list on first read. After this, assigning the
					// property throws.
					_DaryaftPardakhts = PersistentDaryaftPardakhts.ToEList(true);
					_DaryaftPardakhts.ListChanged += DaryaftPardakhtsChanged;
				}
				return _DaryaftPardakhts;
			}
			set
			{
				if (_DaryaftPardakhts != null) throw new ApplicationException("This property isn't updatable after initialization");
				_DaryaftPardakhts = value;
				// The mapped collection is replaced from the new list so that the two properties
				// stay paired.
				PersistentDaryaftPardakhts = _DaryaftPardakhts.OfType<AsnadDaryaftPardakhtForFactor>(false);
				_DaryaftPardakhts.ListChanged += DaryaftPardakhtsChanged;
				OnCollectionChanged("DaryaftPardakhts", DaryaftPardakhts);
			}
		}
		
		/// <summary>
		/// Raises the collection-changed notice for every kind of list change. For an added item it
		/// also points the item's "Factor" reference at this document and runs the item's
		/// AfterCreation, so an item added to DaryaftPardakhts gets that call from here.
		/// </summary>
		private void DaryaftPardakhtsChanged(object sender, ListChangedEventArgs args)
		{
		    OnCollectionChanged("DaryaftPardakhts", DaryaftPardakhts);
			if (args.ListChangedType == ListChangedType.ItemAdded)
			{
			    // args.NewIndex is the position of the item just added, so that item is the one
			    // linked and initialised.
			    this.UpdateCollectionReferenceToParent<AsnadDaryaftPardakhtForFactor>(DaryaftPardakhts, args.NewIndex, "Factor");
			    DaryaftPardakhts[args.NewIndex].AfterCreation();
			}
		}
		
		/// <summary>
		/// Calls the TarikhTasvieh setter, and so raises a property change during construction,
		/// only when EntityObject.DefaultDate is not null.
		/// </summary>
		public SanadKala()
		{
				if (EntityObject.DefaultDate != null)
				{
					TarikhTasvieh = EntityObject.DefaultDate;
				}

		}
		
		/// <summary>
		/// Checks Anbar first, then runs the base validation.
		/// </summary>
		public override void Validate()
		{			Validate_Entity("Anbar", Anbar);		
			base.Validate();		
		}
		
		
		
		/// <summary>
		/// Dispatches on the name of the changed property. The checks run in source order within
		/// one call, so a later recompute reads values written earlier in the same call. A Radifha
		/// change by itself refreshes the row sums here; it reaches SarJam only when a call arrives
		/// with a name such as JamBahayeKol.
		/// </summary>
		protected override void CalculateProperties(string changedPropertyName)
		{
			// The base class recomputes its own derived values before this class's values.
			base.CalculateProperties(changedPropertyName);
			
			// Example: SarJam 1,000 and MablaghTasvieh 400 give Mandeh 600.
			if (changedPropertyName == "SarJam" || changedPropertyName == "MablaghTasvieh")
			{
				Mandeh = SarJam - MablaghTasvieh;
			}
			
			if(changedPropertyName == "JamBahayeKol" || changedPropertyName == "JamBahayeKolKhadamat")
			{
				JamBahayeKolKalaVaKhadamat = JamBahayeKol + JamBahayeKolKhadamat;
			}
			
			// Each of these sums is rebuilt from the whole row list rather than adjusted by a
			// difference.
			if (changedPropertyName == "Radifha")
				CalculateJamBahayeKol();
			if (changedPropertyName == "Radifha")
				CalculateMablaghTakhfif();
			if (changedPropertyName == "Radifha")
				CalculateJamMaliatMohasebehShodeh();
			if (changedPropertyName == "Radifha")
				CalculateJamAvarezMohasebehShodeh();
			// Turning EhtesabMaliat on or off moves the row totals between the Mashmool and Moaf
			// sums.
			if (changedPropertyName == "Radifha" || changedPropertyName == "EhtesabMaliat")
				CalculateSarJamKalahayeMashmoolMaliat();
			if (changedPropertyName == "Radifha" || changedPropertyName == "EhtesabMaliat")
				CalculateSarJamKalahayeMoafAzMaliat();
			if (changedPropertyName == "Radifha" || changedPropertyName == "EhtesabAvarez")
				CalculateSarJamKalahayeMashmoolAvarez();
			if (changedPropertyName == "Radifha" || changedPropertyName == "EhtesabAvarez")
				CalculateSarJamKalahayeMoafAzAvarez();
			if (changedPropertyName == "Radifha")
				CalculateJamBahayeKolKhadamat();
			if (changedPropertyName == "Radifha")
				CalculateJamGhablAzKasrVaEzafeh();
			// MandehKol follows SarJam. It is refreshed on a Radifha change as well.
			if (changedPropertyName == "Radifha" || changedPropertyName == "SarJam")
				CalculateMandehKol();
			if (changedPropertyName == "Radifha")
				CalculateSarJamArzi();
			  // This runs before CalculateSarJam below, so in the same call CalculateSarJam rounds
			  // the freshly computed sum.
			  if (changedPropertyName == "JamBahayeKol" ||
			      changedPropertyName == "JamAvarez" ||
			      changedPropertyName == "JamMaliat" ||
			      changedPropertyName == "KerayehHaml"
			      || changedPropertyName == "JamBahayeKolKhadamat")
				CalculateSarJamMohasebehShodeh();
			  // MohasebehKhordehPool appears here and not in the list above, because it changes
			  // only the rounding, not the raw sum.
			  if (changedPropertyName == "JamBahayeKol" ||
			      changedPropertyName == "JamAvarez" ||
			      changedPropertyName == "JamMaliat" ||
			      changedPropertyName == "KerayehHaml" ||
			      changedPropertyName == "MohasebehKhordehPool"
			      || changedPropertyName == "JamBahayeKolKhadamat")
				CalculateSarJam();
			// JamMaliat follows either the flag or the raw sum, so a change to either one is
			// enough to refresh it.
			if (changedPropertyName == "EhtesabMaliat" || changedPropertyName == "JamMaliatMohasebehShodeh")
				CalculateJamMaliat();
			if (changedPropertyName == "EhtesabAvarez" || changedPropertyName == "JamAvarezMohasebehShodeh")
				CalculateJamAvarez();

		}
		
		/// <summary>
		/// Returns a new list of association names on each call, for the [FetchPath] attribute.
		/// </summary>
		[FetchPath]
		public static List<string> GetFetchPath()
		{
			return new List<string>() { "PersistentRadifha", "Moshtari", "TaminKonandeh" };
		}
		
		/// <summary>
		/// The linked SanadDaryaftPardakht is saved after this document's own save, and only when
		/// its Majmoo is not zero.
		/// </summary>
		public override void AfterSave()
		{
		    base.AfterSave();
		    if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Majmoo != 0)
				SanadDaryaftPardakht.Save();
		}
		
		/// <summary>
		/// Sets defaults for a new document: the default Anbar when TakAnbareh is on, the
		/// settlement state and the Maliat/Avarez/rounding flags (off for SanadAnbar, otherwise
		/// taken from SanadSettings), and the Voroodi sign for the type.
		/// </summary>
		public override void AfterCreation()
		{
		    base.AfterCreation();
		    // Comparing with true means a null TakAnbareh leaves Anbar unset.
		    if (ForooshgahContext.AnbarSettings.TakAnbareh == true)
				Anbar = ForooshgahContext.DefaultAnbar.Where(anbar => anbar.ID == ForooshgahContext.AnbarSettings.AnbarPishfarzID).GetResult();

		    // The is test also matches types derived from SanadAnbar, so these also start as
		    // TasviehShodeh with every flag off.
		    if (this is SanadAnbar)
		    {
		        VazeyatTasvieh = Forooshgah.VazeyatTasvieh.TasviehShodeh;
		        EhtesabMaliat = false;
		        EhtesabAvarez = false;
		        MohasebehKhordehPool = false;
		    }
		    else
		    {
				VazeyatTasvieh = Forooshgah.VazeyatTasvieh.TasviehNashodeh;
				EhtesabMaliat = ForooshgahContext.SanadSettings.EhtesabMaliat;
				EhtesabAvarez = ForooshgahContext.SanadSettings.EhtesabAvarez;
				MohasebehKhordehPool = ForooshgahContext.SanadSettings.MohasebehKhordehPool;
		    }
				// FactorForoosh and OdatKharid get -1, FactorKharid and BargashtAzForoosh get 1,
				// and every other type gets 0.
				if (this is Forooshgah.FactorForoosh || this is Forooshgah.OdatKharid)
		        Voroodi = -1;
		    else if (this is Forooshgah.FactorKharid || this is Forooshgah.BargashtAzForoosh)
		        Voroodi = 1;
		    else
		        Voroodi = 0;
		}
		
		/// <summary>
		/// Passes each row of sanad, together with the row's Kala, to masterUpdates. It then clears
		/// SodoorAvvalDorehAvailable and saves the settings, unless this is exactly SanadAnbar with
		/// NoeSanadAnbarID 5. Finally it marks sanad as MasterUpdated. Every caller in this class
		/// passes this as sanad.
		/// </summary>
		protected void UpdateMaster(SanadKala sanad, Action<Kala, RadifSanadKala> masterUpdates)
		{
			sanad.Radifha.ForEach(radifSanad =>
			                      	{
			                      		var kala = radifSanad.Kala;
			                      		masterUpdates(kala, radifSanad);
			                      	});
			
			// The settings are written only while the flag is still true, so only the first
			// qualifying call pays for the save.
			if (ForooshgahContext.OmoomiSettings.SodoorAvvalDorehAvailable == true)
			{
			// An exact type comparison: a type derived from SanadAnbar takes the else branch and
			// always clears the flag.
			if (this.GetType() == typeof(SanadAnbar))
			{
				if (((SanadAnbar)this).NoeSanadAnbarID != 5)
				{
					ForooshgahContext.OmoomiSettings.SodoorAvvalDorehAvailable = false;
					Session.SaveSettings(ForooshgahContext.OmoomiSettings);
				}
			}
			else
			{
				ForooshgahContext.OmoomiSettings.SodoorAvvalDorehAvailable = false;
				Session.SaveSettings(ForooshgahContext.OmoomiSettings);
			}
			}
			
			sanad.MasterUpdated = true;
		}

		/// <summary>
		/// Copies Anbar (from this, not from source) and the rows of type TSourceRadif from source
		/// into new TTargetRadif rows on target. changeRadif runs after the standard fields are
		/// copied and before the row is added. The exactly-Sefaresh path copies Takhfif but no
		/// prices, with calculations left on. The other path copies prices and percentages with
		/// calculations and notifications suspended. Both paths end with
		/// target.DisableCalculateProperties set to false.
		/// </summary>
		protected virtual void Copy<TSourceRadif, TTargetRadif>(SanadKala target, SanadKala source, Action<TSourceRadif, TTargetRadif> changeRadif = null)
			where TSourceRadif : RadifSanadKala, new()
		    where TTargetRadif : RadifSanadKala, new()
		{
			if (this.GetType() == typeof(Sefaresh))
			{
				target.Anbar = this.Anbar;
				// ToList fixes the set of source rows before any target row is added, and it
				// supplies the List.ForEach used here.
				source.Radifha.OfType<TSourceRadif>().ToList().ForEach(radifSource =>
				                                                       	{
																			var radifTarget = new TTargetRadif() { };
																			// Initialize runs before the copies, so any value it
																			// puts in these fields is replaced by the copied
																			// one.
																			radifTarget.Initialize();
																			radifTarget.Kala = radifSource.Kala;
																			radifTarget.MojoodiAnbar = radifSource.MojoodiAnbar;
																			radifTarget.NoeTakhfif = radifSource.NoeTakhfif;
																			radifTarget.TakhfifDarsadi = radifSource.TakhfifDarsadi;
																			radifTarget.Takhfif = radifSource.Takhfif;

																			if (changeRadif != null)
																				changeRadif(radifSource, radifTarget);
																			target.Radifha.Add(radifTarget);
																		});
			}
			else
			{
				// Target totals are not recomputed while its Anbar and rows are being filled in.
				target.DisableCalculateProperties = true;
				DisablePropertyChanged.Run(() =>
				                           	{
				                           		target.Anbar = this.Anbar;
				                           		source.Radifha.OfType<TSourceRadif>().ToList().ForEach(radifSource =>
				                           		                                                       	{
																											var radifTarget = new TTargetRadif() { };
																											// Row calculations stay off so that the copied
																											// BahayeVahed, DarsadAvarez and DarsadMaliat are
																											// kept as they are while each field is set.
																											radifTarget.DisableCalculateProperties = true;
																											radifTarget.Initialize();
																											radifTarget.Kala = radifSource.Kala;
																											radifTarget.Vahed = radifSource.Vahed;
																											radifTarget.BahayeVahed = radifSource.BahayeVahed;
																											radifTarget.BahayeVahedArzi = radifSource.BahayeVahedArzi;
																											radifTarget.DarsadAvarez = radifSource.DarsadAvarez;
																											radifTarget.DarsadMaliat = radifSource.DarsadMaliat;
																											radifTarget.MojoodiAnbar = radifSource.MojoodiAnbar;
																											radifTarget.NoeTakhfif = radifSource.NoeTakhfif;
																											radifTarget.TakhfifDarsadi = radifSource.TakhfifDarsadi;

																											if (changeRadif != null)
																												changeRadif(radifSource, radifTarget);
																											target.Radifha.Add(radifTarget);
																											// Calculations are re-enabled only after the row is
																											// in target.Radifha; the row is not recalculated
																											// here.
																											radifTarget.DisableCalculateProperties = false;
																										});
				                           	});
			}
			target.DisableCalculateProperties = false;
		}

		/// <summary>
		/// Builds an unsaved SanadTasvieh dated DateTime.Now, with one RadifSanadTasvieh per
		/// document, and validates it before returning it. For an empty list both sides stay null
		/// and no rows are added. TarafAval comes from the first document's Sandooghdar.
		/// </summary>
		public static SanadTasvieh CreateSanadTasviehForGorooh(List<SanadKala> sanadha, TarafHesab tarafHesab)
		{
			var gorooh = new SanadTasvieh
			             	{
			             		Tarikh = DateTime.Now,
			             		TarafMoghabel = sanadha.Count == 0 ? null : tarafHesab,
			             		TarafAval = sanadha.Count == 0 ? null : sanadha.First().Sandooghdar,
			             	};
			// AfterCreation runs before any row is added to gorooh.Radifha.
			gorooh.AfterCreation();
			sanadha.ForEach(sanad =>
			                	{
			                		var radif = new RadifSanadTasvieh
			                		            	{
			                		            		Factor = sanad
			                		            	};
			                		gorooh.Radifha.Add(radif);
			                	});
			
			gorooh.Validate();
			
			return gorooh;
		}
		
	  /// <summary>
	  /// Returns a new, unsaved Pardakht linked to this document through Factor, with no rows.
	  /// Unlike PardakhtNaghdiFunc, it does not set SanadDaryaftPardakht, so AfterSave does not
	  /// save it.
	  /// </summary>
	  protected internal virtual Pardakht PardakhtGheyrNaghdiFunc(TarafHesab tarafHesab)
		{
			var pardakht = new Pardakht();
			pardakht.AfterCreation();
			pardakht.TarafMoghabel = tarafHesab;
			pardakht.TarafAval = Sandooghdar;
			pardakht.Factor = this;
			return pardakht;
		}
		
		/// <summary>
		/// Builds a cash Pardakht for the whole Mandeh and stores it in SanadDaryaftPardakht, so
		/// AfterSave saves it when its Majmoo is not zero. The amounts use Math.Abs while Mandeh
		/// keeps its sign: Mandeh -250 gives MablaghNaghd 250, a Naghdi row of 250 and Mandeh -250.
		/// Ebtal confirms it right after creating it.
		/// </summary>
		protected internal virtual SanadDaryaftPardakht PardakhtNaghdiFunc(TarafHesab tarafHesab)
		{
							var pardakht = new Pardakht
			               	{
			               		MablaghNaghd = Math.Abs(Mandeh),
			               		Tarikh = DateTime.Now,
			               		TarafMoghabel = tarafHesab,
			               		TarafAval = Sandooghdar,
			               		Mandeh = Mandeh
			               	};
		    pardakht.AfterCreation();
			var radifPardakht = new RadifSanadDaryaftPardakht
			                    	{
			                    		NoeVajh = NoeVajh.Naghdi,
			                    		Mablagh = Math.Abs(Mandeh),
			                    		TarikhDaryaftPardakht = MercuryContext.CurrentDate
			                    	};
			pardakht.Radifha.Add(radifPardakht);
			// CreateSanadTasvieh receives the signed Mandeh together with this document,
			// Sandooghdar and the other side.
			pardakht.SanadTasvieh = pardakht.CreateSanadTasvieh(Mandeh, this, Sandooghdar, tarafHesab);
			SanadDaryaftPardakht = pardakht;
			return pardakht;
		}
		
		/// <summary>
		/// Same as PardakhtNaghdiFunc, but the signed Mandeh is used directly for every amount, and
		/// both dates come from MercuryContext.CurrentDate.
		/// </summary>
		protected internal virtual SanadDaryaftPardakht DaryaftNaghdiFunc(TarafHesab tarafHesab)
		{
			var daryaft = new Daryaft
			              	{
			              		MablaghNaghd = Mandeh,
			              		Tarikh = MercuryContext.CurrentDate,
			              		TarafMoghabel = tarafHesab,
			              		TarafAval = Sandooghdar,
			              		Mandeh = Mandeh
			              	};
		    daryaft.AfterCreation();
			var radifPardakht = new RadifSanadDaryaftPardakht
			                    	{
			                    		NoeVajh = NoeVajh.Naghdi,
			                    		Mablagh = Mandeh,
			                    		TarikhDaryaftPardakht = MercuryContext.CurrentDate
			                    	};
			daryaft.Radifha.Add(radifPardakht);
			daryaft.SanadTasvieh = daryaft.CreateSanadTasvieh(Mandeh, this, Sandooghdar, tarafHesab);
			SanadDaryaftPardakht = daryaft;
			return daryaft;
		}
		
		/// <summary>
		/// Returns a new, unsaved Daryaft linked through Factor, with no rows. SanadDaryaftPardakht
		/// is left unchanged.
		/// </summary>
		protected internal virtual Daryaft DaryaftGheyrNaghdiFunc(TarafHesab tarafHesab)
		{
			var daryaft = new Daryaft();
			daryaft.AfterCreation();
			daryaft.TarafMoghabel = tarafHesab;
			daryaft.TarafAval = Sandooghdar;
			daryaft.Factor = this;
			return daryaft;
		}
		
		/// <summary>
		/// Takes an untyped sequence and keeps only its SanadKala items. The other side comes from
		/// the first item: TaminKonandeh when its direct base type is SanadKharid, Moshtari when it
		/// is SanadForoosh, otherwise a new empty TarafHesab. Each document must be confirmed,
		/// still TasviehNashodeh and not Abtal. An input with no SanadKala makes First throw
		/// InvalidOperationException before any check runs.
		/// </summary>
		protected internal static SanadTasvieh TasviehGoroohiFunc(System.Collections.IEnumerable sanads)
		{
			var tarafHesab = new TarafHesab();
			var sanadhaKala = sanads.OfType<SanadKala>().ToList();
			// BaseType matches only types that derive directly from SanadKharid or SanadForoosh,
			// not deeper descendants.
			if (sanadhaKala.First().GetType().BaseType == typeof(SanadKharid))
				tarafHesab = ((SanadKharid)sanadhaKala.First()).TaminKonandeh;
		  else if (sanadhaKala.First().GetType().BaseType == typeof(SanadForoosh))
				tarafHesab = ((SanadForoosh)sanadhaKala.First()).Moshtari;
						// A null ConfirmDateString marks a document that was never confirmed, so
						// one such document stops the whole group.
						if (sanadhaKala.Exists(sanadKala => sanadKala.ConfirmDateString == null))
				throw new ValidationException("فقط سند های تایید شده را می توان تسویه کرد");
			if (sanadhaKala.Exists(sanadKala => sanadKala.VazeyatTasvieh != Forooshgah.VazeyatTasvieh.TasviehNashodeh))
				throw new ValidationException("فقط سند های تسویه نشده را می توان تسویه کرد");
			if (sanadhaKala.Exists(sanadKala => sanadKala.State == EntityState.Abtal))
				throw new ValidationException("فقط سندهای ابطال نشده را می توان نسویه کرد");
			
			var tasvieh = CreateSanadTasviehForGorooh(sanadhaKala, tarafHesab);
			return tasvieh;
		}
		
		/// <summary>
		/// Cancels the document. If EbtalAvailable is false, it throws EbtalErrors when that is
		/// non-empty, and otherwise returns without changes. A closed document is left as it is. A
		/// New document is only marked Abtal and saved. Any other document has its totals zeroed,
		/// its stock movement reversed by type, Motefaregheh parties settled in cash, and is then
		/// saved.
		/// </summary>
		public override void Ebtal()
		{
		    if (EbtalAvailable())
		    {
		        // When IsClosed is true nothing changes and Save is not called.
		        if (!IsClosed)
		        {
		            // A New document has not moved stock yet, so only its state changes before the
		            // Save below.
		            if (State == EntityState.New)
		            {

		                State = EntityState.Abtal;
		            }
		            else
		            {
		            // Calculations are off so that CalculateProperties does not recompute Mandeh
		            // as SarJam - MablaghTasvieh while these fields are being assigned by hand.
		            DisableCalculateProperties = true;
		            State = EntityState.Abtal;
		            MandehGhabli = Mandeh;
		            SarJamGhabli = SarJam;
		            SarJam = 0;
		            MablaghTasvieh = 0;
		            // Example: Mandeh 600 with SarJam 1,000 gives |600 - 1,000| = 400, the amount
		            // already settled. An unpaid document (Mandeh 1,000, SarJam 1,000) gives 0.
		            Mandeh = Math.Abs(MandehGhabli - SarJamGhabli);
					TarikhEbtal = MercuryContext.CurrentDate;
					VazeyatTasvieh = Forooshgah.VazeyatTasvieh.TasviehNashodeh;
		            DisableCalculateProperties = false;

		            // These types had taken goods out, so cancelling adds each row's Meghdar back.
		            // Only OdatKharid applies ZaribTabdilVahed.
		            if (this is FactorForoosh || this is OdatKharid)
		            {
		                UpdateMaster(this, (kala, radifSanadKala) =>
		                                   	{
		                                   		// The cached Kala is evicted and read again, so the
		                                   		// stock update works on a fresh instance.
		                                   		SessionHandler.Run(s => s.Evict(kala));
		                                   		OnRelatedEntityEvicted(kala);
		                                   		kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
		                                   		if (this is OdatKharid)
		                                   			IncreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar,
		                                   			                this.Anbar, true);
		                                   		else
		                                   			IncreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar,
                                                   this.Anbar, false);

		                                   	// Serial stock also moves, when ForooshSeriali is on
		                                   	// and the row names a MojoodiAnbar record.
		                                   	if (ForooshgahContext.SanadSettings.ForooshSeriali == true &&
		                                   		radifSanadKala.MojoodiAnbar != null)
		                                   		IncreaseMojoodiInSerial(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, radifSanadKala.MojoodiAnbar.ID,
		                                   		                        this.Anbar, false);
		                                   		OnRelatedEntityChanged(kala);
		                                   	});
		            }
		            else if (this is FactorKharid || this is BargashtAzForoosh)
		            {
		                // These types had added goods, so cancelling subtracts each row's Meghdar.
		                // Only FactorKharid applies ZaribTabdilVahed.
		                UpdateMaster(this, (kala, radifSanadKala) =>
		                                   	{
		                                   		SessionHandler.Run(s => s.Evict(kala));
		                                   		OnRelatedEntityEvicted(kala);
		                                   		kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);

		                                   		if (this is FactorKharid)
		                                   			DecreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, this.Anbar, true);
		                                   		else
		                                   			DecreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, this.Anbar, false);

		                                   		if (ForooshgahContext.SanadSettings.ForooshSeriali == true && radifSanadKala.MojoodiAnbar != null)
		                                   			DecreaseMojoodiInSerial(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, radifSanadKala.MojoodiAnbar.ID, this.Anbar, false);
		                                   		OnRelatedEntityChanged(kala);
		                                   	});
		            }
		            else if (this is SanadAnbar)
		            {
						// An outgoing SanadAnbar (Voroodi -1) gets its quantities back. Any other
						// SanadAnbar has them subtracted, and MojoodiAvvalDoreh is lowered as
						// well.
						if (((SanadAnbar)this).NoeSanadAnbar.Voroodi == -1)
						{
							UpdateMaster(this, (kala, radifSanadKala) =>
							                   	{
							                   		SessionHandler.Run(s => s.Evict(kala));
							                   		OnRelatedEntityEvicted(kala);
							                   		kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
							                   		IncreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar,
							                   		                this.Anbar, false);
							                   		OnRelatedEntityChanged(kala);
							                   	});
							
							// A transfer slip has a linked incoming slip. That slip is cancelled
							// too, so that the goods do not stay counted in the receiving
							// warehouse; it is read back as a stored (Persistent) document, the
							// state EbtalAvailable accepts. If no linked slip is found, this throws
							// NullReferenceException.
							if (((SanadAnbar) this).NoeSanadAnbar.Code == "HavalehEnteghal")
							{
								// SingleOrDefault also throws InvalidOperationException when more
								// than one SanadAnbar names this document in SanadMortabetID.
								var sanadVoroodi = ForooshgahContext.SanadAnbar.SingleOrDefault(sanad => sanad.SanadMortabetID == this.ID);
								sanadVoroodi.State = EntityState.Persistent;
								sanadVoroodi.Ebtal();
							}
						}
						else
						{
							UpdateMaster(this, (kala, radifSanadKala) =>
							                   	{
							                   		SessionHandler.Run(s => s.Evict(kala));
							                   		OnRelatedEntityEvicted(kala);
							                   		kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
							                   		DecreaseMojoodi(kala, radifSanadKala.Sanad.GetType(),
							                   		                radifSanadKala.Meghdar, this.Anbar, false);
		                                   		// The re-read Kala instance gets the change to
		                                   		// MojoodiAvvalDoreh, and OnRelatedEntityChanged is
		                                   		// then raised for it.
		                                   		kala.MojoodiAvvalDoreh -= radifSanadKala.Meghdar;
		                                   		OnRelatedEntityChanged(kala);
							                   	});
						}
		            }
		            // The other side is Moshtari for sale-side types and TaminKonandeh for
		            // purchase-side types, and stays null for SanadAnbar. The chosen party must
		            // not be null, because IsMotefaregheh is read from it.
		            TarafHesab hesabSanadAval = null;
		            bool moshtariMotefaregheh = false;
		            if (this is FactorForoosh || this is BargashtAzForoosh || this is Sefaresh)
		            {
		                hesabSanadAval = ((SanadForoosh)this).Moshtari;
		                moshtariMotefaregheh = ((SanadForoosh)this).Moshtari.IsMotefaregheh;
		            }
		            else if (this is FactorKharid || this is OdatKharid)
		            {
		                hesabSanadAval = ((SanadKharid)this).TaminKonandeh;
		                moshtariMotefaregheh = ((SanadKharid)this).TaminKonandeh.IsMotefaregheh;
		            }
		            // For a Motefaregheh party the remainder is settled at once with a confirmed
		            // cash document: a Pardakht for FactorForoosh, OdatKharid and Sefaresh, a
		            // Daryaft for FactorKharid and BargashtAzForoosh. Mandeh then drops to 0.
		            if ((this is FactorForoosh || this is OdatKharid || this is Sefaresh) && moshtariMotefaregheh)
		            {
		                SanadDaryaftPardakht pardakht = PardakhtNaghdiFunc(hesabSanadAval);
		                pardakht.Confirm();
		                Mandeh = 0;
		            }
					else if ((this is FactorKharid || this is BargashtAzForoosh) && moshtariMotefaregheh)
		            {
						SanadDaryaftPardakht daryaft = DaryaftNaghdiFunc(hesabSanadAval);
						daryaft.Confirm();
		                Mandeh = 0;
		            }
					// Any other party becomes TasviehShodeh only when the Mandeh recomputed above
					// is 0, which is the case for a document with nothing settled before
					// cancellation.
					if ((this is FactorForoosh || this is FactorKharid || this is BargashtAzForoosh || this is OdatKharid || this is Sefaresh) && !moshtariMotefaregheh && Mandeh == 0)
		            {
		            	VazeyatTasvieh = Forooshgah.VazeyatTasvieh.TasviehShodeh;
		            }
		            }
					// Runs for both the New branch and the full cancellation branch.
					Save();
		        }
		    }
		    else
		    {
		        // An empty EbtalErrors means a refused cancellation returns silently.
		        if (!String.IsNullOrEmpty(EbtalErrors))
		            throw new ApplicationException(EbtalErrors);
		    }
		}
		/// <summary>
		/// After the base step, finds rows in RadifGhabli that are no longer in Radifha. For a
		/// document in the Update state it then undoes the stock recorded earlier: MeghdarGhabli
		/// for current rows and Meghdar for removed rows. It adds back for FactorForoosh and
		/// OdatKharid, and subtracts for FactorKharid, BargashtAzForoosh and SanadAnbar. Only
		/// earlier quantities are undone in this method.
		/// </summary>
		public override void BeforeConfirm()
		{
			base.BeforeConfirm();
			
			var deletedRows = new List<RadifSanadKala>();
			if (RadifGhabli != null)
			{
				RadifGhabli.ForEach
					(radifGhabli =>
					 	{
					 		// Contains uses the row's equality, so a row that equals one in
					 		// Radifha is not treated as removed.
					 		if (!Radifha.Contains(radifGhabli))
					 		{
					 			deletedRows.Add(radifGhabli);
					 		}
					 	});
			}
			
			if (State == EntityState.Update)
			{
				if (this is FactorForoosh || this is OdatKharid)
				{
                    var useZaribTabdilVahed = (this is OdatKharid);
                    UpdateMaster(this, (kala, radifSanadKala) =>
                                       	{
											// In this branch the Kala is evicted and read again
											// only while MercuryContext.Persistence is on; the
											// branch below always does it.
											if (MercuryContext.Persistence)
											{
												SessionHandler.Run(s => s.Evict(kala));
												OnRelatedEntityEvicted(kala);
												kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                                           	}
                                       		IncreaseMojoodi(kala, radifSanadKala.Sanad.GetType(), radifSanadKala.MeghdarGhabli,
											                this.Anbar, useZaribTabdilVahed);
                                           	
											OnRelatedEntityChanged(kala);
                                       	});
                    // Removed rows are not in Radifha, so UpdateMaster never reaches them. They
                    // are handled here with their own Kala, without a re-read and without
                    // OnRelatedEntityChanged.
                    deletedRows.ForEach(
                        radifSanadKala =>
                        IncreaseMojoodi(radifSanadKala.Kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, this.Anbar,
                                        useZaribTabdilVahed));
				}
				else if (this is FactorKharid || this is BargashtAzForoosh || this is SanadAnbar)
				{
                    // SanadAnbar always has quantities subtracted here, whatever its NoeSanadAnbar
                    // direction.
                    var useZaribTabdilVahed = (this is FactorKharid);
                    UpdateMaster(this, (kala, radifSanadKala) =>
                                       	{
                                       		SessionHandler.Run(s => s.Evict(kala));
                                       		OnRelatedEntityEvicted(kala);
                                       		kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                                       		DecreaseMojoodi(kala, radifSanadKala.Sanad.GetType(),
                                       		                radifSanadKala.MeghdarGhabli, this.Anbar, useZaribTabdilVahed);
                                       		OnRelatedEntityChanged(kala);
                                       	});
                    deletedRows.ForEach(
                        radifSanadKala =>
                        DecreaseMojoodi(radifSanadKala.Kala, radifSanadKala.Sanad.GetType(), radifSanadKala.Meghdar, this.Anbar,
                                        useZaribTabdilVahed));
				}
			}
		}
		
		/// <summary>
		/// Removes rows whose Meghdar is exactly 0 before saving; negative quantities stay. For
		/// BargashtAzForoosh the Takhfifha of those rows are emptied first, and this relies on
		/// those rows being RadifSanadForoosh.
		/// </summary>
		public override void BeforeSave()
		{
			base.BeforeSave();
			if (this is BargashtAzForoosh || this is OdatKharid)
			{
				if (this is BargashtAzForoosh)
				{
					// The predicate is true for every non-null entry, so each such row loses all
					// of its Takhfifha.
					Radifha.Where(radif => radif.Meghdar == 0).ForEach(
						radif =>
						((RadifSanadForoosh)radif).Takhfifha.RemoveAll(takhfif => takhfif != null));
				}
			}
			Radifha.RemoveAll(radif => radif.Meghdar == 0);

		}
		
	  /// <summary>
	  /// Finds the MojoodiAnbar for this Kala and Anbar, or makes a new one, subtracts the quantity
	  /// and saves. The quantity is multiplied by ZaribTabdilVahed for OdatKharid or when
	  /// useZaribTabdilVahed is set, with a zero factor counted as 1. Example: 3 with factor 12
	  /// removes 36. SingleOrDefault throws when the pair has more than one record.
	  /// </summary>
	  protected static void DecreaseMojoodi(Kala kala, Type type, decimal meghdar, Anbar anbar, bool useZaribTabdilVahed = false)
		{
			MojoodiAnbar mojoodi = ForooshgahContext.MojoodiAnbar.SingleOrDefault(s => s.Kala.ID == kala.ID && s.Anbar.ID == anbar.ID);
			if (mojoodi == null)
				mojoodi = new MojoodiAnbar()
					{
						Kala = kala,
						Anbar = anbar
					};
			// Checked before any change: when Vahed and VahedAnbar differ, a ZaribTabdilVahed of 0
			// is rejected.
			if (kala.Vahed != kala.VahedAnbar && kala.ZaribTabdilVahed == 0)
				throw new Exception("ZaribTabdilVahed should be set");
			bool odat = (type == typeof(OdatKharid) || useZaribTabdilVahed);
			if (odat)
			{
				mojoodi.Mojoodi -= (meghdar*(kala.ZaribTabdilVahed != 0 ? kala.ZaribTabdilVahed : 1));
			}
			else
				mojoodi.Mojoodi -= meghdar;
			mojoodi.Save();
		}
		
	  /// <summary>
	  /// Mirror of DecreaseMojoodi, except that conversion applies for FactorKharid or when the
	  /// flag is set. When isEftetahieh is set, MojoodiAvvalDoreh also grows by the unconverted
	  /// quantity. Example: 3 with factor 12 adds 36 to Mojoodi and 3 to MojoodiAvvalDoreh.
	  /// </summary>
	  protected static void IncreaseMojoodi(Kala kala, Type type, decimal meghdar, Anbar anbar, bool useZaribTabdilVahed = false, bool isEftetahieh = false)
		{
			MojoodiAnbar mojoodi = ForooshgahContext.MojoodiAnbar.SingleOrDefault(s => s.Kala.ID == kala.ID && s.Anbar.ID == anbar.ID);
			if (mojoodi == null)
				mojoodi = new MojoodiAnbar()
					{
						Kala = kala,
						Anbar = anbar
					};
			if (kala.Vahed != kala.VahedAnbar && kala.ZaribTabdilVahed == 0)
				throw new Exception("ZaribTabdilVahed should be set");
			bool foroosh = (type == typeof(FactorKharid) || useZaribTabdilVahed);
			if (foroosh)
				mojoodi.Mojoodi += (meghdar * (kala.ZaribTabdilVahed != 0 ? kala.ZaribTabdilVahed : 1));
			else
				mojoodi.Mojoodi += meghdar;
			if (isEftetahieh)
				mojoodi.MojoodiAvvalDoreh += meghdar;
			mojoodi.Save();
		}
		
		 /// <summary>
		 /// Adds meghdar, unconverted, to the MojoodiAnbar record whose ID is serialID for this
		 /// Kala and Anbar, then saves it. First throws InvalidOperationException when no such
		 /// record exists.
		 /// </summary>
		 protected static void IncreaseMojoodiInSerial(Kala kala, Type type, decimal meghdar, int serialID, Anbar anbar, bool useZaribTabdilVahed = false)
		{
			MojoodiAnbar mojoodiSerial = ForooshgahContext.MojoodiAnbar.First(s => s.Kala.ID == kala.ID && s.ID == serialID && s.AnbarID == anbar.ID);
				mojoodiSerial.Mojoodi += meghdar;
			mojoodiSerial.Save();
		}
		
		/// <summary>
		/// Subtracts meghdar, unconverted, from the serial record, under the same First lookup and
		/// the same failure when no record exists.
		/// </summary>
		protected static void DecreaseMojoodiInSerial(Kala kala, Type type, decimal meghdar, int serialID, Anbar anbar, bool useZaribTabdilVahed = false)
		{
			MojoodiAnbar mojoodiSerial =  ForooshgahContext.MojoodiAnbar.First(s => s.Kala.ID == kala.ID && s.ID == serialID && s.AnbarID == anbar.ID);
            mojoodiSerial.Mojoodi -= meghdar;
			mojoodiSerial.Save();
		}

		void CalculateSarJamMohasebehShodeh()
		{
			// Example: 1,000 + 200 + 90 + 0 + 50 = 1,340.
			SarJamMohasebehShodeh = JamBahayeKol + JamBahayeKolKhadamat + JamMaliat + JamAvarez + KerayehHaml;
		}
		
		/// <summary>
		/// Rounds SarJamMohasebehShodeh to a multiple of 10^ArghamMohasebehKhordehPool when the
		/// digit count is non-zero and both the global and document flags are true. Math.Round on a
		/// decimal rounds midpoints to even. With 3 digits, 12,340 gives 12,000 and KhordehPool
		/// -340; 12,500 gives 12.5, then 12, so also 12,000.
		/// </summary>
		protected virtual void CalculateSarJam()
		{
			if (ForooshgahContext.SanadSettings.ArghamMohasebehKhordehPool != 0 && ForooshgahContext.SanadSettings.MohasebehKhordehPool == true && 
				this.MohasebehKhordehPool == true)
			{
				// Math.Pow yields a double, which is converted to decimal before it divides and
				// multiplies.
				SarJam = Math.Round(SarJamMohasebehShodeh / Convert.ToDecimal(Math.Pow(10, ForooshgahContext.SanadSettings.ArghamMohasebehKhordehPool)), 0) * Convert.ToDecimal(Math.Pow(10, ForooshgahContext.SanadSettings.ArghamMohasebehKhordehPool));
				KhordehPool = SarJam - SarJamMohasebehShodeh;
			}
			else
			{
				SarJam = SarJamMohasebehShodeh;
				KhordehPool = 0;
			}
		}
		
		protected virtual void CalculateJamBahayeKol()
		{
			// Rows without a Kala count in neither this sum nor JamBahayeKolKhadamat.
			JamBahayeKol = Radifha.Where(r => r.Kala != null && r.Kala.Khedmat == false).Sum(r => r.BahayeKol);
		}
		
		void CalculateJamBahayeKolKhadamat()
		{
			JamBahayeKolKhadamat = Radifha.Where(r => r.Kala != null && r.Kala.Khedmat == true).Sum(r => r.BahayeKol);
		}
		
		/// <summary>
		/// An average of the stored value and the new price, each given equal weight: 100 then 200
		/// gives 150, and a further 300 gives 225. A stored 0 is read as no previous price.
		/// </summary>
		protected static void MianginGheymatKharid(Kala kala, RadifSanadKala radifSanad)
		{
			if (kala.GheymatMianginKharid == 0)
				kala.GheymatMianginKharid = radifSanad.BahayeVahed;
			else
				kala.GheymatMianginKharid = (radifSanad.BahayeVahed + kala.GheymatMianginKharid) / 2;
		}

		/// <summary>
		/// Stores this row's BahayeVahed and BahayeVahedArzi, and this document's Arz, on the Kala
		/// as its latest purchase figures.
		/// </summary>
		protected void AkharinGheymatKharid(Kala kala, RadifSanadKala radifSanad)
		{
			kala.AkharinGheymatKharid = radifSanad.BahayeVahed;
			kala.AkharinGheymatKharidArzi = radifSanad.BahayeVahedArzi;
			kala.AkharinArz = this.Arz;
		}

		void CalculateJamMaliat()
		{
			JamMaliat = EhtesabMaliat == true ? JamMaliatMohasebehShodeh : 0;
		}

		void CalculateJamAvarez()
		{
			JamAvarez = EhtesabAvarez == true ? JamAvarezMohasebehShodeh : 0;
		}

		void CalculateJamMaliatMohasebehShodeh()
		{
			// Includes every row, including rows without a Kala.
			JamMaliatMohasebehShodeh = Radifha.Sum(r => r.Maliat);
		}
		
		void CalculateJamAvarezMohasebehShodeh()
		{
			JamAvarezMohasebehShodeh = Radifha.Sum(r => r.Avarez);
		}

		void CalculateMablaghTakhfif()
		{
			MablaghTakhfif = Radifha.Sum(r => r.Takhfif);
		}

		void CalculateSarJamKalahayeMashmoolMaliat()
		{
			// Only rows whose Kala has MashmoolMaliat true are counted here.
			SarJamKalahayeMashmoolMaliat = EhtesabMaliat == true ? Radifha.Where(radif => radif.Kala != null && radif.Kala.MashmoolMaliat == true).Sum(radif => radif.BahayeKol) : 0;
		}

		void CalculateSarJamKalahayeMoafAzMaliat()
		{
			// With EhtesabMaliat on, only rows whose Kala has MashmoolMaliat false count. With it
			// off, every row counts, including rows without a Kala: rows of 300 and 700 give 1,000
			// here and 0 in the Mashmool sum.
			SarJamKalahayeMoafAzMaliat = EhtesabMaliat == true ? Radifha.Where(radif => radif.Kala != null && radif.Kala.MashmoolMaliat == false).Sum(radif => radif.BahayeKol) : Radifha.Sum(radif => radif.BahayeKol);
		}

		void CalculateSarJamKalahayeMashmoolAvarez()
		{
			SarJamKalahayeMashmoolAvarez = EhtesabAvarez == true ? Radifha.Where(radif => radif.Kala != null && radif.Kala.MashmoolAvarez == true).Sum(radif => radif.BahayeKol) : 0;
		}

		void CalculateSarJamKalahayeMoafAzAvarez()
		{
			// Same rule as the Maliat split, applied with EhtesabAvarez and MashmoolAvarez.
			SarJamKalahayeMoafAzAvarez = EhtesabAvarez == true ? Radifha.Where(radif => radif.Kala != null && radif.Kala.MashmoolAvarez == false).Sum(radif => radif.BahayeKol) : Radifha.Sum(radif => radif.BahayeKol);
		}
		
		/// <summary>
		/// Adds, rounded to a whole number, darsadTakhfif percent of Meghdar × BahayeVahed to each
		/// row's existing Takhfif; 3 × 1,000 at 10 adds 300. Because it adds to the existing value,
		/// a second call doubles the discount, and a zero percent does nothing.
		/// </summary>
		public virtual void TakhfifDarsadi(decimal darsadTakhfif)
		{
			if (darsadTakhfif != 0)
			{
			foreach (RadifSanadKala radif in Radifha)
			{
				radif.Takhfif += Math.Round(radif.Meghdar * radif.BahayeVahed * darsadTakhfif / 100);
			}
			}
		}
		
		/// <summary>
		/// Adds mablaghTakhfif to the existing Takhfif, spread by each row's share of BahayeKol
		/// measured against the sum of Meghdar × BahayeVahed. With BahayeKol 600 and 400 and a sum
		/// of 1,000, 100 is split as 60 and 40. Each share is rounded on its own, so the total may
		/// differ slightly. A zero sum causes a DivideByZeroException.
		/// </summary>
		public virtual void TakhfifMablaghi(decimal mablaghTakhfif)
		{
			if (mablaghTakhfif != 0)
			{
			decimal sarjamRadifhaBadAzKasr = Radifha.Sum(radif => radif.Meghdar * radif.BahayeVahed);
			foreach (RadifSanadKala radif in this.Radifha)
			{
				decimal takhfif = Math.Round(radif.BahayeKol / sarjamRadifhaBadAzKasr * mablaghTakhfif);
				radif.Takhfif += takhfif;
			}
			}
		}
		
		/// <summary>
		/// Only rows with a non-zero Takhfif are touched.
		/// </summary>
		public virtual void HazfTakhfif()
		{
			Radifha.ForEach(radif =>
			                	{
									   if(radif.Takhfif != 0)
			                		{
									 	radif.Takhfif = 0;
									 	var meghdar = radif.Meghdar;
									 	// Setting Meghdar to 0 and back makes the row's Meghdar
									 	// setter see two real changes, so whatever the row derives
									 	// from Meghdar is refreshed with Takhfif already at 0.
									 	radif.Meghdar = 0;
										radif.Meghdar = meghdar;
			                		}
			
			                	});
		}
		
		/// <summary>
		/// Replaces, rather than adds to, each row's KerayehHaml with a share of hazinehkerayehHaml
		/// set by quantity: quantities 2 and 3 split 1,000 into 400 and 600. A zero total quantity
		/// causes a DivideByZeroException.
		/// </summary>
		public virtual void KerayeHamlRadif(decimal hazinehkerayehHaml)
		{
			decimal sarjamMeghdarraidf = Radifha.Sum(radif => radif.Meghdar);
			foreach (RadifSanadKala radif in Radifha)
			{
				decimal kerayehHaml = Math.Round(radif.Meghdar / sarjamMeghdarraidf * hazinehkerayehHaml);
				radif.KerayehHaml = kerayehHaml;
			}
		}
		
/// <summary>
/// For a percentage the limit is 100; for an amount the limit is the current SarJam. Values equal
/// to the limit and negative values pass.
/// </summary>
public virtual void ValidateTakhfif(bool isDarsadi, decimal takhfif)
		{
			if (isDarsadi)
			{
				if (takhfif > 100)
					throw new ApplicationException("درصد تخفیف نمی تواند از 100 بیشتر باشد.");
			}
			else
			{
				if (takhfif > SarJam)
					throw new ApplicationException("تخفیف نمی تواند از سرجمع فاکتور بیشتر باشد.");
			}
		}
protected virtual void CalculateJamGhablAzKasrVaEzafeh()
		{
			JamGhablAzKasrVaEzafeh = Radifha.Sum(radif => radif.BahayeVahed * radif.Meghdar);
		}
		
		/// <summary>
		/// MandehKol is a copy of SarJam here.
		/// </summary>
		protected virtual void CalculateMandehKol()
		{
			MandehKol = SarJam;
		}
		
		protected virtual void CalculateSarJamArzi()
		{
			SarJamArzi = Radifha.Sum(radif => radif.BahayeKolArzi);
		}
		
		/// <summary>
		/// These flags report whether a value is present: not null for references and nullable
		/// values, non-zero for numbers, so a true zero counts as absent.
		/// </summary>
		public virtual bool AnbarAvailable { get { return this.Anbar != null; } }
		
		public virtual bool JamBahayeKolAvailable { get { return JamBahayeKol != 0; } }
		
		public virtual bool JamAvarezAvailable { get { return JamAvarez != 0; } }
		
		public virtual bool JamMaliatAvailable { get { return JamMaliat != 0; } }
		
		public virtual bool MablaghTakhfifAvailable { get { return MablaghTakhfif != 0; } }
		
		public virtual bool KerayehHamlAvailable { get { return KerayehHaml != 0; } }
		
		public virtual bool SarJamAvailable { get { return SarJam != 0; } }
		
		public virtual bool TarikhTasviehAvailable { get { return TarikhTasvieh != null; } }
		
		public virtual bool VazeyatTasviehAvailable { get { return VazeyatTasvieh != null; } }
		
		public virtual bool MablaghTasviehAvailable { get { return MablaghTasvieh != 0; } }
		
		public virtual bool MandehAvailable { get { return Mandeh != 0; } }
		
		public virtual bool EhtesabMaliatAvailable { get { return EhtesabMaliat != null; } }
		
		public virtual bool EhtesabAvarezAvailable { get { return EhtesabAvarez != null; } }
		
		public virtual bool JamMaliatMohasebehShodehAvailable { get { return JamMaliatMohasebehShodeh != 0; } }
		
		public virtual bool JamAvarezMohasebehShodehAvailable { get { return JamAvarezMohasebehShodeh != 0; } }
		
		public virtual bool KhordehPoolAvailable { get { return KhordehPool != 0; } }
		
		public virtual bool SarJamMohasebehShodehAvailable { get { return SarJamMohasebehShodeh != 0; } }
		
		public virtual bool MohasebehKhordehPoolAvailable { get { return MohasebehKhordehPool != null; } }
		
		public virtual bool SarJamKalahayeMashmoolMaliatAvailable { get { return SarJamKalahayeMashmoolMaliat != 0; } }
		
		public virtual bool SarJamKalahayeMoafAzMaliatAvailable { get { return SarJamKalahayeMoafAzMaliat != 0; } }
		
		public virtual bool SarJamKalahayeMashmoolAvarezAvailable { get { return SarJamKalahayeMashmoolAvarez != 0; } }
		
		public virtual bool SarJamKalahayeMoafAzAvarezAvailable { get { return SarJamKalahayeMoafAzAvarez != 0; } }
		
		public virtual bool VoroodiAvailable { get { return Voroodi != 0; } }
		
		public virtual bool JamBahayeKolKhadamatAvailable { get { return JamBahayeKolKhadamat != 0; } }
		
		public virtual bool SarJamGhabliAvailable { get { return SarJamGhabli != 0; } }
		
		public virtual bool MandehGhabliAvailable { get { return MandehGhabli != 0; } }
		
		public virtual bool JamGhablAzKasrVaEzafehAvailable { get { return JamGhablAzKasrVaEzafeh != 0; } }
		
		public virtual bool JamBahayeKolKalaVaKhadamatAvailable { get { return JamBahayeKolKalaVaKhadamat != 0; } }
		
		public virtual bool MandehKolAvailable { get { return MandehKol != 0; } }
		
		public virtual bool SarJamArziAvailable { get { return SarJamArzi != 0; } }
		
		public virtual bool ShomarehMizAvailable { get { return ShomarehMiz != 0; } }
		
		public virtual bool PeykAvailable { get { return Peyk != null; } }
		
		public virtual bool IsEtebariAvailable { get { return IsEtebari != null; } }
		
		/// <summary>
		/// Reading DaryaftPardakhts creates the list, so from then on assigning that property
		/// throws.
		/// </summary>
		public virtual bool DaryaftPardakhtsAvailable { get { return DaryaftPardakhts.Count > 0; } }
		
		public virtual bool MasterUpdatedAvailable { get { return MasterUpdated != null; } }
		
	  /// <summary>
	  /// Not mapped. Each read runs two queries: the SanadTasvieh IDs recorded for this document,
	  /// then those documents.
	  /// </summary>
	  [System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public virtual List<SanadTasvieh> AsnadTasviehSanad
		{
			get
			{
				var sanadTasviehha = ForooshgahContext.AsnadDaryaftPardakhtForFactor.Where(asnad => asnad.FactorID == ID).
					Select(asnad => asnad.SanadTasviehID).ToList();
				var aSanadTasviehha = ForooshgahContext.SanadTasviehBase(sanadTasviehha).ToList();
				return aSanadTasviehha;
			}
		}
		
	  /// <summary>
	  /// Warnings keyed by property name, maintained through SetPropertyWarning.
	  /// </summary>
	  protected Dictionary<string, string> propertyWarnings = new Dictionary<string, string>();
		
		/// <summary>
		/// Uses exact type comparisons. Sefaresh is editable in the SaderShodeh or
		/// PishDaryaftShodeh state. FactorForoosh is editable unless it is Confirmed or Abtal.
		/// Every other type, including subclasses of these two, is editable only while New or with
		/// a null State.
		/// </summary>
		public virtual bool SanadGhabelVirayesh
		{
			get
			{
				if (this.GetType() == typeof(Forooshgah.Sefaresh))
				{
					if (((Forooshgah.Sefaresh)this).AkharinVazeyatSefaresh == VazeyatSefaresh.SaderShodeh ||
					    ((Forooshgah.Sefaresh)this).AkharinVazeyatSefaresh == VazeyatSefaresh.PishDaryaftShodeh)
						return true;
				}
				else if (this.GetType() == typeof(Forooshgah.FactorForoosh))
				{
					if (this.State != EntityState.Confirmed && this.State != EntityState.Abtal)
						return true;
				}
				else
				{
					if (this.State == EntityState.New || this.State == null)
						return true;
				}
				return false;
			}
		}
		
		public virtual bool SanadGhabelVirayeshAvailable { get { var x = SanadGhabelVirayesh; return true; } }
		
		 /// <summary>
		 /// Earlier row set read by BeforeConfirm to find removed rows; when it is null, no row
		 /// counts as removed.
		 /// </summary>
		 public virtual System.Collections.Generic.List<RadifSanadKala> RadifGhabli { get; set; }
		
		public virtual Dictionary<string, string> PropertyWarnings
		{
			get { return propertyWarnings; }
			set { propertyWarnings = value; }
		}
		
		/// <summary>
		/// Follows exactly the same rule as SanadGhabelVirayesh.
		/// </summary>
		public virtual bool DaryaftPardakhtGhabelVirayesh { get { return SanadGhabelVirayesh; } }
		
		public virtual bool DaryaftPardakhtGhabelVirayeshAvailable { get { var x = DaryaftPardakhtGhabelVirayesh; return true; } }
		
		/// <summary>
		/// After the base checks, requires an active DorehMali and a Tarikh inside it. With
		/// Persistence on, it blocks invoices that still have live return documents. For
		/// FactorForoosh, OdatKharid and Sefaresh, the Sefaresh only under the conditions below, it
		/// then runs ControlMojoodi on each row.
		/// </summary>
		public override void CustomValidate()
		{
			base.CustomValidate();
			
			// Only the first active period is consulted.
			DorehMali dorehMaliFaal = ForooshgahContext.DorehMaliFaal.FirstOrDefault();
			if (dorehMaliFaal == null)
			{
				SetPropertyError("SalMali", "دوره مالی فعال وجود ندارد.");
			}
			else
			{
				if (Tarikh.HasValue)
				{
					// Both TarikhShoro and TarikhPayan are read through .Value and must not be
					// null.
					if (Tarikh.Value.Date < dorehMaliFaal.TarikhShoro.Value.Date || Tarikh.Value.Date > dorehMaliFaal.TarikhPayan.Value.Date)
					{
						// A non-zero ID marks a saved document, so the two cases get different
						// messages.
						if (this.ID != 0)
							SetPropertyError("Tarikh", "فقط سندهای سال مالی جاری را می توان ابطال کرد.");
						else if (this.ID == 0)
							SetPropertyError("Tarikh", "تاریخ سند قبل از تاریخ شروع سال مالی است.");
					}
					else
						SetPropertyError("Tarikh", null);
				}
				if (MercuryContext.Persistence)
				{
					if (this is Forooshgah.FactorForoosh && ID != 0)
					{
						// Loads every BargashtAzForoosh into memory before filtering for those
						// that refer to this ID and are still New or Update.
						int sanadbargasht = ForooshgahContext.BargashtAzForoosh.ToList().Where(
							bargasht => bargasht.ShomarehSanadMarja == ID && (bargasht.State == EntityState.Update || bargasht.State == EntityState.New)).
							Count();
			
						// The error is cleared with null when no such document remains, so a
						// previous error does not stay.
						SetPropertyError("ShomarehSanadMarja",
						                 sanadbargasht != 0
						                 	? "فاکتور دارای سند برگشتی است، ابتدا باید برگشت ها ابطال شود."
						                 	: null);
					}
					else if (this is Forooshgah.FactorKharid && ID != 0)
					{
						int sanadOdat = ForooshgahContext.OdatKharid.ToList().Where(odat =>
						                                                            odat.ShomarehSanadMarja == ID &&
						                                                            (odat.State == EntityState.Update ||
						                                                             odat.State == EntityState.New))
							.Count();
						SetPropertyError("ShomarehSanadMarja",
						                 sanadOdat != 0
						                 	? "فاکتور دارای سند عودت است، ابتدا باید عودت ها ابطال شود."
						                 	: null);
					}
				}
				// An incoming SanadAnbar (Voroodi 1) skips the stock check.
				if (NoeSanad == Forooshgah.NoeSanad.SanadAnbar && ((SanadAnbar)this).NoeSanadAnbar.Voroodi == 1)
					return;

				// Only these three types go on to the stock check. Every other type stops here.
				if (!(this is Forooshgah.FactorForoosh || this is Forooshgah.OdatKharid || this is Forooshgah.Sefaresh))
					return;
				
				// A Sefaresh goes on only when AutomaticFactorWhenSefareshIsTasviehShodeh is true
				// and its linked SanadDaryaftPardakht covers at least SarJam.
				if (this is Sefaresh)
				{
					if ((ForooshgahContext.SanadSettings.AutomaticFactorWhenSefareshIsTasviehShodeh == true) &&
					    this.SanadDaryaftPardakht != null &&
					    this.SanadDaryaftPardakht.Majmoo >= this.SarJam)
					{}
					else
						return;
				}
				
				foreach (RadifSanadKala radifSanad in Radifha)
				{
					radifSanad.ControlMojoodi();
				}
			}
		}
		
		/// <summary>
		/// A null warning removes the entry; removing a missing key does nothing. Otherwise the new
		/// text replaces any earlier warning for that property.
		/// </summary>
		public virtual void SetPropertyWarning(string propertyName, string warning)
		{
			if (warning == null)
				PropertyWarnings.Remove(propertyName);
			else
				PropertyWarnings[propertyName] = warning;
		}
	}
}
