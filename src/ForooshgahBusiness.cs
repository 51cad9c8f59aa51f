/*
 * Entity classes for several kinds of document row, a warehouse, two settings holders, a currency
 * and a cheque-at-cash-box record. Each stored property's setter keeps the old value, stores the
 * new one, may run a Validate_* check, and then calls OnPropertyChanged. The row classes chain
 * CalculatePropertiesPartial to their base, then recompute Takhfif. RadifBargashtAzForoosh derives
 * from RadifSanadForoosh, so its override first runs the TakhfifKala lookup and then overwrites
 * the result with a proportional share. The Validate overrides call the base and add rules on
 * Meghdar, BahayeVahed, Code, Onvan, Nerkh and Tarikh.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Mercury.Framework;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using NHibernate;
using NHibernate.Linq;
using Commons.Reactive;

namespace Forooshgah
{
	/// <summary>
	/// Defines the RadifBargashtAzForoosh Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "RadifBargashtAzForoosh")]
	public class RadifBargashtAzForoosh : RadifSanadForoosh
	{


		#region RadifBargashtAzForoosh Partial
		
		private void CalculateDarsadMaliat()
		{

		}

		private void CalculateDarsadAvarez()
		{

		}
		
		/// <summary>
		/// Returns at once when DisableCalculateProperties is set. Otherwise it runs
		/// RadifSanadForoosh's calculation first, which can rebuild Takhfifha and set Takhfif. It
		/// then replaces Takhfif with the part of TakhfifDarFactorForoosh that matches the quantity
		/// in this row.
		/// </summary>
		protected override void CalculatePropertiesPartial(string changedPropertyName)
		{
			if (DisableCalculateProperties) return;

            base.CalculatePropertiesPartial(changedPropertyName);
			
			// The guard prevents a division by zero. When MeghdarDarFactorForoosh is zero, Takhfif
			// keeps the value the base calculation gave it. Example: TakhfifDarFactorForoosh 300,
			// MeghdarDarFactorForoosh 10 and Meghdar 4 give 300 / 10 * 4 = 120. Math.Round on a
			// decimal rounds to a whole number and sends midpoints to the even neighbour, so 2.5
			// becomes 2.
			if (MeghdarDarFactorForoosh != decimal.Zero)
				Takhfif = Math.Round(TakhfifDarFactorForoosh / MeghdarDarFactorForoosh * Meghdar);
		}

		#endregion RadifBargashtAzForoosh Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public RadifBargashtAzForoosh()
		{
		}
		#endregion Constructors
		
		#region Entity Property

		/// <summary>
		/// A zero value counts as absent in MeghdarDarFactorForooshAvailable, and it also turns off
		/// the proportional Takhfif step in CalculatePropertiesPartial.
		/// </summary>
		private decimal _MeghdarDarFactorForoosh;
		[EntityPropertyInfo(Name = "MeghdarDarFactorForoosh")]
		public virtual decimal MeghdarDarFactorForoosh
		{
			get { return _MeghdarDarFactorForoosh; }
			set
			{
				// The old value is boxed before the field is overwritten, so OnPropertyChanged
				// receives both the previous value and the new one. Every setter in this file
				// follows this pattern.
				object oldValue = _MeghdarDarFactorForoosh;
		        _MeghdarDarFactorForoosh = value;
                OnPropertyChanged("MeghdarDarFactorForoosh" ,oldValue, value);
			}
		}

		private decimal _TakhfifDarFactorForoosh;
		[EntityPropertyInfo(Name = "TakhfifDarFactorForoosh")]
		public virtual decimal TakhfifDarFactorForoosh
		{
			get { return _TakhfifDarFactorForoosh; }
			set
			{
				object oldValue = _TakhfifDarFactorForoosh;
		        _TakhfifDarFactorForoosh = value;
                OnPropertyChanged("TakhfifDarFactorForoosh" ,oldValue, value);
			}
		}
		#endregion Entity Property
		
		#region Derived properties

		#region BargashtAzForoosh

		/// <summary>
		/// Casts Sanad, so it returns null when Sanad is null and throws InvalidCastException when
		/// Sanad is a different document type.
		/// </summary>
		public virtual BargashtAzForoosh BargashtAzForoosh 
		{ 
			get
			{ 
				return (BargashtAzForoosh)Sanad; 
			} 
		}
		#endregion BargashtAzForoosh
	
		#region Availability
	
		/// <summary>
		/// Zero counts as not set, so a real quantity of zero cannot be told apart from a missing
		/// one.
		/// </summary>
		public virtual bool MeghdarDarFactorForooshAvailable
		{
			get { return MeghdarDarFactorForoosh != decimal.Zero; }
		}
	
		public virtual bool TakhfifDarFactorForooshAvailable
		{
			get { return TakhfifDarFactorForoosh != decimal.Zero; }
		}
	
		#endregion Availability
		
		#endregion Derived Properties

		#region Clone

		#endregion Clone

		#region Validate/CustomValidate

		/// <summary>
		/// The base check runs first, which includes the BahayeVahed price rule from
		/// RadifSanadForoosh. ControlHadeAksrMojoodi runs only when a Kala is chosen. A zero
		/// Meghdar is always flagged.
		/// </summary>
		public override void Validate()
		{
            base.Validate();
			if (Kala != null)
				ControlHadeAksrMojoodi();
			
			if (Meghdar == decimal.Zero)
				SetPropertyError("Meghdar");
		}

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the RadifOdatKharid Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "RadifOdatKharid")]
	public class RadifOdatKharid : RadifSanadKala
	{


		#region RadifOdatKharid Partial
		
		private void CalculateDarsadMaliat()
		{

		}

		private void CalculateDarsadAvarez()
		{

		}
		
		/// <summary>
		/// Returns when DisableCalculateProperties is set or when MercuryContext.Persistence is
		/// false. After that, the percentage rule applies only when the changed property is one of
		/// the listed names, TakhfifDarsadi is non-zero and NoeTakhfif is Darsadi. In every other
		/// case Takhfif is left as it was.
		/// </summary>
		protected override void CalculatePropertiesPartial(string changedPropertyName)
		{
			if (DisableCalculateProperties) return;

            base.CalculatePropertiesPartial(changedPropertyName);

			if(!MercuryContext.Persistence)
				return;

			if((changedPropertyName == "Kala"
				|| changedPropertyName == "Sanad"
				|| changedPropertyName == "BahayeVahed"
				|| changedPropertyName == "Meghdar"
				|| changedPropertyName == "NoeForoosh"
				|| changedPropertyName == "TakhfifDarsadi"
				|| changedPropertyName == "NoeTakhfif")&&
				this.TakhfifDarsadi != decimal.Zero && this.NoeTakhfif == Forooshgah.NoeTakhfif.Darsadi)
			{
				// Example: TakhfifDarsadi 10, Meghdar 3 and BahayeVahed 2500 give 10 * 3 * 2500 /
				// 100 = 750. Math.Round then takes the result to a whole number.
				Takhfif = Math.Round(TakhfifDarsadi * Meghdar * BahayeVahed / 100);
			}
		}

		#endregion RadifOdatKharid Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public RadifOdatKharid()
		{
		}
		#endregion Constructors
		
		#region Entity Property

		/// <summary>
		/// A zero value counts as absent in MeghdarDarFactorKharidAvailable. This field is not used
		/// by the Takhfif calculation.
		/// </summary>
		private decimal _MeghdarDarFactorKharid;
		[EntityPropertyInfo(Name = "MeghdarDarFactorKharid")]
		public virtual decimal MeghdarDarFactorKharid
		{
			get { return _MeghdarDarFactorKharid; }
			set
			{
				object oldValue = _MeghdarDarFactorKharid;
		        _MeghdarDarFactorKharid = value;
                OnPropertyChanged("MeghdarDarFactorKharid" ,oldValue, value);
			}
		}
		#endregion Entity Property
		
		#region Derived properties

		#region OdatKharid

		/// <summary>
		/// Casts Sanad, so it returns null when Sanad is null and throws InvalidCastException when
		/// Sanad is a different document type.
		/// </summary>
		public virtual OdatKharid OdatKharid 
		{ 
			get
			{ 
				return (OdatKharid)Sanad; 
			} 
		}
		#endregion OdatKharid
	
		#region Availability
	
		public virtual bool MeghdarDarFactorKharidAvailable
		{
			get { return MeghdarDarFactorKharid != decimal.Zero; }
		}
	
		#endregion Availability
		
		#endregion Derived Properties

		#region Clone

		#endregion Clone

		#region Validate/CustomValidate

		/// <summary>
		/// Adds one rule to the base validation: a Meghdar of zero gets a property error.
		/// </summary>
		public override void Validate()
		{
            base.Validate();
			
			if (Meghdar == decimal.Zero)
				SetPropertyError("Meghdar");
		}

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the RadifSanadForoosh Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "RadifSanadForoosh")]
	public class RadifSanadForoosh : RadifSanadKala
	{


		#region RadifSanadForoosh Partial
		/// <summary>
		/// Rebuilds the TakhfifKala-based discount rows and Takhfif whenever the row's Kala,
		/// document, price, quantity or discount fields change. It needs persistence because it
		/// runs a database query.
		/// </summary>
		protected override void CalculatePropertiesPartial(string changedPropertyName)
		{
			if (DisableCalculateProperties) return;
			
            base.CalculatePropertiesPartial(changedPropertyName);

			// Without persistence no session can be opened, so the whole recalculation is skipped
			// and Takhfif keeps its current value.
			if(!MercuryContext.Persistence)
				return;
			
			//Includes Takhfifs with Meghdar and Takhfif type
			if ((changedPropertyName == "Kala"
				|| changedPropertyName == "Sanad"
				|| changedPropertyName == "BahayeVahed"
				|| changedPropertyName == "Meghdar"
				|| changedPropertyName == "NoeForoosh"
				|| changedPropertyName == "TakhfifDarsadi"
				|| changedPropertyName == "NoeTakhfif") && Kala != null && Sanad != null && Sanad.NoeSanad != NoeSanad.SanadAnbar)
			{
				// The list is cleared first so that repeated triggers do not pile up rows from
				// earlier calculations.
				Takhfifha.Clear();
				List<TakhfifKala> takhfifha;
				// The query runs in its own SessionHandler, which is disposed at the end of the
				// using block. ToList fills the list before the session closes.
				using (SessionHandler sessionHandler = new SessionHandler(false, false, false, false, false))
				{
					// Matches take the same Kala, a NoeForooshha entry equal to the document's
					// NoeForoosh (Sanad is cast to SanadForoosh), and a Sanad date whose date part
					// lies inclusively between AzTarikh and TaTarikh.
					takhfifha = sessionHandler.Session.Query<TakhfifKala>().Where(takhfifKala =>
						takhfifKala.Kala == Kala &&
						takhfifKala.NoeForooshha.Any(noeForoosh => noeForoosh == ((SanadForoosh)Sanad).NoeForoosh) &&
						Sanad.Tarikh.Value.Date >= takhfifKala.AzTarikh.Value.Date &&
						Sanad.Tarikh.Value.Date <= takhfifKala.TaTarikh.Value.Date).ToList();
				}
				
				if (takhfifha.Count != 0)
				{
					// Each match becomes one RadifTakhfif. When Darsadi is true, the TakhfifKala
					// Meghdar is a percentage of BahayeVahed * Meghdar: 5 with price 1000 and
					// quantity 4 gives 200. Otherwise it is an amount per unit: 50 with quantity 4
					// gives 200. Every Add raises ItemAdded, and TakhfifhaChanged handles the
					// parent link and AfterCreation.
					takhfifha.ForEach(takhfifKala => Takhfifha.Add(new RadifTakhfif
					{
						TakhfifKala = takhfifKala,
						MablaghTakhfif = Math.Round(takhfifKala.Darsadi == true
							? BahayeVahed * Meghdar * takhfifKala.Meghdar / 100
							: Meghdar * takhfifKala.Meghdar)
					}));

					// Takhfif becomes the sum of the rows. When nothing matched, Takhfif is not
					// reset and keeps its previous value.
					if (Takhfifha.Count != 0)
						Takhfif = Takhfifha.Sum(radifTakhfif => radifTakhfif.MablaghTakhfif);
				}

				// A non-zero TakhfifDarsadi on the row itself overrides any sum from the lookup.
				// Example: 10% with Meghdar 2 and BahayeVahed 1500 gives 300.
				if (this.TakhfifDarsadi != decimal.Zero)
					Takhfif = Math.Round(TakhfifDarsadi * Meghdar * BahayeVahed / 100);
			}
		}
		#endregion RadifSanadForoosh Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public RadifSanadForoosh()
		{
		}
		#endregion Constructors
		
		#region Entity Property

		private decimal _MianginGheymatKharid;
		[EntityPropertyInfo(Name = "MianginGheymatKharid")]
		public virtual decimal MianginGheymatKharid
		{
			get { return _MianginGheymatKharid; }
			set
			{
				object oldValue = _MianginGheymatKharid;
		        _MianginGheymatKharid = value;
                OnPropertyChanged("MianginGheymatKharid" ,oldValue, value);
			}
		}

        /// <summary>
        /// The mapped collection, with RadifSanadForooshID as its key column and a parent-child
        /// relation. It starts as an empty list so that Takhfifha always has something to wrap.
        /// </summary>
        private IList<RadifTakhfif> _PersistentTakhfifha = new List<RadifTakhfif>();

        /// <summary>
        /// Please Use Takhfifha
        /// </summary>
        [EntityPropertyInfo(Name = "Takhfifha", KeyColumns = "RadifSanadForooshID", ParentChildRelation = true)]
        public virtual IList<RadifTakhfif> PersistentTakhfifha
        {
			get { return _PersistentTakhfifha; }
            set { _PersistentTakhfifha = value; }
        }


		/// <summary>
		/// Holds the Takhfifha wrapper once it exists. While it is null, the Takhfifha setter may
		/// still be used.
		/// </summary>
		private EList<RadifTakhfif> _Takhfifha;
		public virtual EList<RadifTakhfif> Takhfifha
		{
			get
			{
				// On first access the wrapper is built from PersistentTakhfifha and subscribed to
				// ListChanged. Later reads return this cached object even if PersistentTakhfifha
				// has been reassigned since.
				if (_Takhfifha == null)
				{
					_Takhfifha = PersistentTakhfifha.ToEList(true);
					_Takhfifha.ListChanged += TakhfifhaChanged;
				}

                return _Takhfifha;
			}
            // The setter can be used only before any get or set has created the wrapper. After
            // that it throws an ApplicationException.
            set
			{
				if (_Takhfifha != null)
					throw new ApplicationException("This property isn't updatable after initialization");

                _Takhfifha = value;
                // Points the mapped collection at the new list's RadifTakhfif items, so what is
                // persisted follows the list that was assigned.
                PersistentTakhfifha = _Takhfifha.OfType<RadifTakhfif>(false);
				_Takhfifha.ListChanged += TakhfifhaChanged;
				OnCollectionChanged("Takhfifha", (IEnumerable)Takhfifha);
            }
		}

		#region OnPropertyChanged

		/// <summary>
		/// Every list change raises a collection notification for Takhfifha. Only additions also
		/// link the new item to this row under the name "RadifSanadForoosh" and then call
		/// AfterCreation on it. Removals and resets only notify.
		/// </summary>
		private void TakhfifhaChanged(object sender, ListChangedEventArgs args)
		{
			OnCollectionChanged("Takhfifha", (IEnumerable)Takhfifha);
				
			if (args.ListChangedType == ListChangedType.ItemAdded)
			{
				UpdateCollectionReferenceToParent(Takhfifha, args.NewIndex, "RadifSanadForoosh");	
                Takhfifha[args.NewIndex].AfterCreation();
			}
		}

		#endregion OnPropertyChanged

		#endregion Entity Property
		
		#region Derived properties

		#region SanadForoosh

		/// <summary>
		/// Casts Sanad, so it returns null when Sanad is null and throws InvalidCastException when
		/// Sanad is a different document type.
		/// </summary>
		public virtual SanadForoosh SanadForoosh 
		{ 
			get
			{ 
				return (SanadForoosh)Sanad; 
			} 
		}
		#endregion SanadForoosh
	
		#region Availability
	
		/// <summary>
		/// Reading this property creates the Takhfifha wrapper if it does not exist yet.
		/// </summary>
		public virtual bool TakhfifhaAvailable
		{
			get { return Takhfifha.Count > 0; }
		}
	
		public virtual bool MianginGheymatKharidAvailable
		{
			get { return MianginGheymatKharid != decimal.Zero; }
		}
	
		#endregion Availability
		
		#endregion Derived Properties

		#region Clone


		#endregion Clone
		

		#region Validate/CustomValidate

		/// <summary>
		/// The check is controlled by ControlGheymatForooshBaGheymatKharid. A value of 1 skips it,
		/// 2 reports a warning, and any other value reports an error. The check compares the unit
		/// price, scaled by ZaribTabdilVahed, with Kala.Gheymat. Example: BahayeVahed 900 with
		/// ZaribTabdilVahed 12 gives 10800, which is below a Gheymat of 11000, so the message is
		/// set.
		/// </summary>
		public override void Validate()
		{
            base.Validate();
			
			if (Kala != null)
			{
				if (ForooshgahContext.ValidationSettings.ControlGheymatForooshBaGheymatKharid != 1)
				{					
					if (BahayeVahed * (decimal)Kala.ZaribTabdilVahed < Kala.Gheymat)
					{
						string msg =
							string.Format("بهای واحد {0} از آخرین قیمت خرید کمتر است", Kala.Onvan);

						if (ForooshgahContext.ValidationSettings.ControlGheymatForooshBaGheymatKharid == 2)
							SetPropertyWarning("BahayeVahed", msg);
						else
							SetPropertyError("BahayeVahed", msg);
					}
					else
					{
						// When the price is high enough, the earlier warning or error is cleared
						// by passing null.
						if (ForooshgahContext.ValidationSettings.ControlGheymatForooshBaGheymatKharid == 2)
							SetPropertyWarning("BahayeVahed", null);
						else
						{
							// The error is cleared only when no error entry has the key
							// BahayeVahed and the value "Required", so a missing-price error is
							// kept.
							if(propertyErrors.Count(pair => pair.Key == "BahayeVahed" && pair.Value == "Required") == 0)
							SetPropertyError("BahayeVahed", null);
						}
					}
				}
			}
		}

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the Anbar Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "Anbar", System = "LayerC")]
	public class Anbar : EntityObject
	{


		#region Anbar Partial

		/// <summary>
		/// Starts as false in both the field and the DefaultValue attribute. Because the type is
		/// nullable, availability checks HasValue rather than the value itself.
		/// </summary>
		private bool? _DarhaleAnbargardani = false;
		[EntityPropertyInfo(Name = "DarhaleAnbargardani")]
		[DefaultValue(false)]
		public virtual bool? DarhaleAnbargardani
		{
			get { return _DarhaleAnbargardani; }
			set
			{
				object oldValue = _DarhaleAnbargardani;
				_DarhaleAnbargardani = value;
				OnPropertyChanged("DarhaleAnbargardani", oldValue, value);
			}
		}
		#endregion Anbar Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public Anbar()
		{
		}
		#endregion Constructors
		
		#region Entity Properties

		/// <summary>
		/// A database identity key. Identifier returns it as text, and a new, unsaved Anbar holds
		/// 0.
		/// </summary>
		private int _ID;
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID 
        {
			get { return _ID; }
			set 
            {
                object oldValue = _ID;
		        _ID = value;
                OnPropertyChanged("ID" ,oldValue, value);
			}
		}

		private int _Code;
		[EntityPropertyInfo(Name = "Code")]
		[Required]
		public virtual int Code
		{
			get { return _Code; }
			set
			{
				object oldValue = _Code;
		        _Code = value;
				// The check runs after the value is stored and before the change is announced, so
				// it always examines the new Code.
				Validate_Integer("Code", Code);
                OnPropertyChanged("Code" ,oldValue, value);
			}
		}

		private string _Onvan;
		[EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
		[Required]
		public virtual string Onvan
		{
			get { return _Onvan; }
			set
			{
				object oldValue = _Onvan;
		        _Onvan = value;
				Validate_String("Onvan", Onvan);
                OnPropertyChanged("Onvan" ,oldValue, value);
				// When a sister entity is linked, the title is copied to it, which keeps the two
				// Onvan values equal.
				if (SisterEntity != null) 
					AnbarSisterEntity.Onvan = value;
			}
		}

		private string _Adress;
		[EntityPropertyInfo(Name = "Adress")]
		public virtual string Adress
		{
			get { return _Adress; }
			set
			{
				object oldValue = _Adress;
		        _Adress = value;
                OnPropertyChanged("Adress" ,oldValue, value);
			}
		}

		private string _Telephone;
		[EntityPropertyInfo(Name = "Telephone")]
		public virtual string Telephone
		{
			get { return _Telephone; }
			set
			{
				object oldValue = _Telephone;
		        _Telephone = value;
                OnPropertyChanged("Telephone" ,oldValue, value);
			}
		}

		private Karmand _MasoolAnbar;
		[EntityPropertyInfo(Name = "MasoolAnbar", ManyToOneColumns = "MasoolAnbarID")]
		public virtual Karmand MasoolAnbar
		{
			get { return _MasoolAnbar; }
			set
			{
				object oldValue = _MasoolAnbar;
		        _MasoolAnbar = value;
				// When ForeignKeyInsertUpdate is false, MasoolAnbarID follows the assigned
				// Karmand, or becomes null when there is none. When it is true, the ID is left
				// untouched.
				if (!EntityObject.ForeignKeyInsertUpdate)
				{
					if (_MasoolAnbar != null)
						MasoolAnbarID = _MasoolAnbar.ID;
					else
						MasoolAnbarID = default(Int32?);
				}

                OnPropertyChanged("MasoolAnbar" ,oldValue, value);
			}
		}

		/// <summary>
		/// A plain auto-property that raises no change notification. It is written by the
		/// MasoolAnbar setter.
		/// </summary>
		[EntityPropertyInfo(Name = "MasoolAnbarID", IsForeignKeyProperty = true)]
		public virtual int? MasoolAnbarID 
		{ get; set; }

		private int _SeriAnbarGardani;
		[EntityPropertyInfo(Name = "SeriAnbarGardani")]
		public virtual int SeriAnbarGardani
		{
			get { return _SeriAnbarGardani; }
			set
			{
				object oldValue = _SeriAnbarGardani;
		        _SeriAnbarGardani = value;
                OnPropertyChanged("SeriAnbarGardani" ,oldValue, value);
			}
		}
		#endregion Entity Properties
		
		#region Derived properties


		#region Availability
	
		public virtual bool CodeAvailable
		{
			get { return Code != 0; }
		}
	
		public virtual bool OnvanAvailable
		{
			get { return Onvan != null; }
		}
	
		public virtual bool AdressAvailable
		{
			get { return Adress != null; }
		}
	
		public virtual bool TelephoneAvailable
		{
			get { return Telephone != null; }
		}
	
		public virtual bool MasoolAnbarAvailable
		{
			get { return MasoolAnbar != null; }
		}
		
		public virtual bool DarhaleAnbargardaniAvailable
		{
			get { return DarhaleAnbargardani.HasValue; }
		}
	
		public virtual bool SeriAnbarGardaniAvailable
		{
			get { return SeriAnbarGardani != 0; }
		}
		
		#endregion Availability
		
		/// <summary>
		/// The title shown for an Anbar is its Onvan, which may be null.
		/// </summary>
		public override String Title 
		{
			get { return Onvan; }
		}

		public virtual Anbar AnbarSisterEntity
		{
			get { return (Anbar)SisterEntity; }
			set { SisterEntity = value; }
		}

		public override string Identifier { get { return ID.ToString(); } }
		
		#endregion Derived Properties

		#region Clone


		#endregion Clone
		
		#region Validate/CustomValidate

		/// <summary>
		/// Repeats the setter checks so that values never assigned through a setter are still
		/// validated before the base rules run.
		/// </summary>
		public override void Validate()
		{
			Validate_Integer("Code", Code);
			Validate_String("Onvan", Onvan);
            base.Validate();
		}

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the AnbarGardaniSettings Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "AnbarGardaniSettings", HasKey = false)]
	public class AnbarGardaniSettings : Parameters
	{


		#region AnbarGardaniSettings Partial

		#endregion AnbarGardaniSettings Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public AnbarGardaniSettings()
		{
		}
		#endregion Constructors
		
		#region Entity Property

		/// <summary>
		/// Zero counts as not set in TedadDafeAnbarGardaniAvailable.
		/// </summary>
		private int _TedadDafeAnbarGardani;
		[EntityPropertyInfo(Name = "TedadDafeAnbarGardani")]
		public virtual int TedadDafeAnbarGardani
		{
			get { return _TedadDafeAnbarGardani; }
			set
			{
				object oldValue = _TedadDafeAnbarGardani;
		        _TedadDafeAnbarGardani = value;
                OnPropertyChanged("TedadDafeAnbarGardani" ,oldValue, value);
			}
		}

		/// <summary>
		/// A nullable flag. The Available property tests HasValue, so false still counts as set.
		/// </summary>
		private bool? _DafeAvvalFaghatKalahayeMandehDar;
		[EntityPropertyInfo(Name = "DafeAvvalFaghatKalahayeMandehDar")]
		public virtual bool? DafeAvvalFaghatKalahayeMandehDar
		{
			get { return _DafeAvvalFaghatKalahayeMandehDar; }
			set
			{
				object oldValue = _DafeAvvalFaghatKalahayeMandehDar;
		        _DafeAvvalFaghatKalahayeMandehDar = value;
                OnPropertyChanged("DafeAvvalFaghatKalahayeMandehDar" ,oldValue, value);
			}
		}

		private bool? _DafeBadFaghatKalahayeMoghayeratdar;
		[EntityPropertyInfo(Name = "DafeBadFaghatKalahayeMoghayeratdar")]
		public virtual bool? DafeBadFaghatKalahayeMoghayeratdar
		{
			get { return _DafeBadFaghatKalahayeMoghayeratdar; }
			set
			{
				object oldValue = _DafeBadFaghatKalahayeMoghayeratdar;
		        _DafeBadFaghatKalahayeMoghayeratdar = value;
                OnPropertyChanged("DafeBadFaghatKalahayeMoghayeratdar" ,oldValue, value);
			}
		}

		private bool? _KasriVaSarakAnbarGardaniAutomatic;
		[EntityPropertyInfo(Name = "KasriVaSarakAnbarGardaniAutomatic")]
		public virtual bool? KasriVaSarakAnbarGardaniAutomatic
		{
			get { return _KasriVaSarakAnbarGardaniAutomatic; }
			set
			{
				object oldValue = _KasriVaSarakAnbarGardaniAutomatic;
		        _KasriVaSarakAnbarGardaniAutomatic = value;
                OnPropertyChanged("KasriVaSarakAnbarGardaniAutomatic" ,oldValue, value);
			}
		}
		#endregion Entity Property
		
		#region Derived properties


		#region Availability
	
		public virtual bool TedadDafeAnbarGardaniAvailable
		{
			get { return TedadDafeAnbarGardani != 0; }
		}
	
		public virtual bool DafeAvvalFaghatKalahayeMandehDarAvailable
		{
			get { return DafeAvvalFaghatKalahayeMandehDar.HasValue; }
		}
	
		public virtual bool DafeBadFaghatKalahayeMoghayeratdarAvailable
		{
			get { return DafeBadFaghatKalahayeMoghayeratdar.HasValue; }
		}
	
		public virtual bool KasriVaSarakAnbarGardaniAutomaticAvailable
		{
			get { return KasriVaSarakAnbarGardaniAutomatic.HasValue; }
		}
		
		#endregion Availability
		
		#endregion Derived Properties

		#region Clone

		#endregion Clone
		
		#region Validate/CustomValidate

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the AnbarSettings Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "AnbarSettings", HasKey = false)]
	public class AnbarSettings : Parameters
	{


		#region AnbarSettings Partial

		#endregion AnbarSettings Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public AnbarSettings()
		{
		}
		#endregion Constructors
		
		#region Entity Property

		/// <summary>
		/// Zero counts as not set in HadeAksarMojoodiAvailable.
		/// </summary>
		private int _HadeAksarMojoodi;
		[EntityPropertyInfo(Name = "HadeAksarMojoodi")]
		public virtual int HadeAksarMojoodi
		{
			get { return _HadeAksarMojoodi; }
			set
			{
				object oldValue = _HadeAksarMojoodi;
		        _HadeAksarMojoodi = value;
                OnPropertyChanged("HadeAksarMojoodi" ,oldValue, value);
			}
		}

		private bool? _TakAnbareh;
		[EntityPropertyInfo(Name = "TakAnbareh")]
		public virtual bool? TakAnbareh
		{
			get { return _TakAnbareh; }
			set
			{
				object oldValue = _TakAnbareh;
		        _TakAnbareh = value;
                OnPropertyChanged("TakAnbareh" ,oldValue, value);
			}
		}

		/// <summary>
		/// A plain integer, not a reference to an Anbar entity. A value of 0 counts as not set.
		/// </summary>
		private int _AnbarPishfarzID;
		[EntityPropertyInfo(Name = "AnbarPishfarzID")]
		public virtual int AnbarPishfarzID
		{
			get { return _AnbarPishfarzID; }
			set
			{
				object oldValue = _AnbarPishfarzID;
		        _AnbarPishfarzID = value;
                OnPropertyChanged("AnbarPishfarzID" ,oldValue, value);
			}
		}
		#endregion Entity Property
		
		#region Derived properties


		#region Availability
	
		public virtual bool HadeAksarMojoodiAvailable
		{
			get { return HadeAksarMojoodi != 0; }
		}
	
		public virtual bool TakAnbarehAvailable
		{
			get { return TakAnbareh.HasValue; }
		}
	
		public virtual bool AnbarPishfarzIDAvailable
		{
			get { return AnbarPishfarzID != 0; }
		}
		
		#endregion Availability
		
		#endregion Derived Properties

		#region Clone

		#endregion Clone
		
		#region Validate/CustomValidate

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the Arz Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "Arz")]
	public class Arz : EntityObject
	{


		#region Arz Partial

		#endregion Arz Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		/// <summary>
		/// Assigns through the Tarikh setter, so Validate_DateTime and the change notification run
		/// for the default date as well.
		/// </summary>
		public Arz()
		{
			if (EntityObject.DefaultDate != null)
			{
				Tarikh = EntityObject.DefaultDate;
			}
		}
		#endregion Constructors
		
		#region Entity Properties

		private int _ID;
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID 
        {
			get { return _ID; }
			set 
            {
                object oldValue = _ID;
		        _ID = value;
                OnPropertyChanged("ID" ,oldValue, value);
			}
		}

		private string _Onvan;
		[EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
		[Required]
		public virtual string Onvan
		{
			get { return _Onvan; }
			set
			{
				object oldValue = _Onvan;
		        _Onvan = value;
				Validate_String("Onvan", Onvan);
                OnPropertyChanged("Onvan" ,oldValue, value);
				if (SisterEntity != null) 
					ArzSisterEntity.Onvan = value;
			}
		}

		private decimal _Nerkh;
		[EntityPropertyInfo(Name = "Nerkh")]
		[Required]
		public virtual decimal Nerkh
		{
			get { return _Nerkh; }
			set
			{
				object oldValue = _Nerkh;
		        _Nerkh = value;
				Validate_Decimal("Nerkh", Nerkh);
                OnPropertyChanged("Nerkh" ,oldValue, value);
			}
		}

		/// <summary>
		/// A nullable date. TarikhAvailable is false only when the value is null.
		/// </summary>
		private DateTime? _Tarikh;
		[EntityPropertyInfo(Name = "Tarikh")]
		[Required]
		public virtual DateTime? Tarikh
		{
			get { return _Tarikh; }
			set
			{
				object oldValue = _Tarikh;
		        _Tarikh = value;
				Validate_DateTime("Tarikh", Tarikh);
                OnPropertyChanged("Tarikh" ,oldValue, value);
			}
		}
		#endregion Entity Properties
		
		#region Derived properties


		#region Availability
	
		public virtual bool OnvanAvailable
		{
			get { return Onvan != null; }
		}
	
		public virtual bool NerkhAvailable
		{
			get { return Nerkh != decimal.Zero; }
		}
	
		public virtual bool TarikhAvailable
		{
			get { return Tarikh.HasValue; }
		}
		
		#endregion Availability
		
		public override String Title 
		{
			get { return Onvan; }
		}

		public virtual Arz ArzSisterEntity
		{
			get { return (Arz)SisterEntity; }
			set { SisterEntity = value; }
		}

		public override string Identifier { get { return ID.ToString(); } }
		
		#endregion Derived Properties

		#region Clone


		#endregion Clone
		
		#region Validate/CustomValidate

		/// <summary>
		/// Repeats the setter checks so that values never assigned through a setter are still
		/// validated before the base rules run.
		/// </summary>
		public override void Validate()
		{
			Validate_String("Onvan", Onvan);
			Validate_Decimal("Nerkh", Nerkh);
			Validate_DateTime("Tarikh", Tarikh);
            base.Validate();
		}

		/// <summary>
		/// Checks that Onvan is unique among ForooshgahContext.Arz. A new currency with ID 0
		/// clashes with any match, while a saved one skips itself. The check is skipped when Onvan
		/// already has an error containing "اجباری است". A null message clears the error when the
		/// title is unique.
		/// </summary>
		public override void CustomValidate()
		{
            base.CustomValidate();
			if (!propertyErrors.ContainsKey("Onvan") || !propertyErrors["Onvan"].Contains("اجباری است"))
				SetPropertyError("Onvan", ForooshgahContext.Arz.Count(arz =>arz.Onvan == Onvan && (ID == 0 || arz.ID != ID)) != 0 ? "عنوان ارز نمی تواند تکراری باشد." : null);
		}

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}

	/// <summary>
	/// Defines the ChekHayeNazdSandoogh Entity Class.
	/// </summary>
	
	[EntityInfo(Name = "ChekHayeNazdSandoogh", View = "ChekHayeNazdSandooghView")]
	public class ChekHayeNazdSandoogh : EntityObject
	{


		#region ChekHayeNazdSandoogh Partial

		#endregion ChekHayeNazdSandoogh Partial
		
		#region Widths and Heights

		#endregion Widths and Heights

		#region Constructors
		
		public ChekHayeNazdSandoogh()
		{
		}
		#endregion Constructors
		
		#region Entity Properties

		private int _ID;
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID 
        {
			get { return _ID; }
			set 
            {
                object oldValue = _ID;
		        _ID = value;
                OnPropertyChanged("ID" ,oldValue, value);
			}
		}

		/// <summary>
		/// When ForeignKeyInsertUpdate is false, ChekID follows the assigned Chek, or becomes null
		/// when there is none. When it is true, the ID is left untouched.
		/// </summary>
		private Chek _Chek;
		[EntityPropertyInfo(Name = "Chek", ManyToOneColumns = "ChekID")]
		public virtual Chek Chek
		{
			get { return _Chek; }
			set
			{
				object oldValue = _Chek;
		        _Chek = value;
				if (!EntityObject.ForeignKeyInsertUpdate)
				{
					if (_Chek != null)
						ChekID = _Chek.ID;
					else
						ChekID = default(Int32?);
				}

                OnPropertyChanged("Chek" ,oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "ChekID", IsForeignKeyProperty = true)]
		public virtual int? ChekID 
		{ get; set; }

		/// <summary>
		/// A plain integer rather than a reference. A value of 0 counts as not set in
		/// SandooghdarIDAvailable.
		/// </summary>
		private int _SandooghdarID;
		[EntityPropertyInfo(Name = "SandooghdarID")]
		public virtual int SandooghdarID
		{
			get { return _SandooghdarID; }
			set
			{
				object oldValue = _SandooghdarID;
		        _SandooghdarID = value;
                OnPropertyChanged("SandooghdarID" ,oldValue, value);
			}
		}
		#endregion Entity Properties
		
		#region Derived properties


		#region Availability
	
		public virtual bool ChekAvailable
		{
			get { return Chek != null; }
		}
	
		public virtual bool SandooghdarIDAvailable
		{
			get { return SandooghdarID != 0; }
		}
		
		#endregion Availability
		
		public override string Identifier { get { return ID.ToString(); } }
		
		#endregion Derived Properties

		#region Clone

		#endregion Clone
		
		#region Validate/CustomValidate

		#endregion Validate/CustomValidate

		#region Popup

		#endregion Popup
	}
}
