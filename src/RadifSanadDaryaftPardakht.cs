/*
 * Represents one row of a SanadDaryaftPardakht with an amount, a date, a ShomarehMadrak, a
 * TarafHesab and a HesabBanki, plus one optional linked detail object chosen by NoeVajh. Each
 * property setter stores its field, runs validation where it has any, and then calls the
 * three-argument OnPropertyChanged. That handler reacts to NoeVajh by creating, self-linking or
 * clearing the DaryaftPardakhtChek and DaryaftiKartKhan details. It reacts to Sanad by copying
 * values from the Chek. AfterLoad derives NoeVajh from the runtime subtype, so the details are
 * rebuilt after loading even though they are not mapped.
 */
namespace Forooshgah 
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Mercury.Framework;
	using Mercury.Framework.Interfaces;
	
	[EntityInfo(Name="RadifSanadDaryaftPardakht")]
	public class RadifSanadDaryaftPardakht : RadifSanadVojooh
	{
		#region PropertiesMember
		private Nullable<NoeVajh> _NoeVajh;
		private int _RadifResidVajh;
		private TarafHesab _TarafHesab;
		private decimal _Mablagh;
		private Nullable<DateTime> _TarikhDaryaftPardakht;
		private string _ShomarehMadrak;
		private HesabBanki _ShomarehHesabMa;
		private DaryaftPardakhtChek _DaryaftPardakhtChek;
		private DaryaftiKartKhan _DaryaftiKartKhan;
		#endregion PropertiesMember

		/// <summary>
		/// Reacts to changes before passing them to the base handler. Setting DaryaftPardakhtChek
		/// or DaryaftiKartKhan here calls this method again under those names, which match neither
		/// branch, so there is no further recursion.
		/// </summary>
		protected override bool OnPropertyChanged(string name, object oldValue, object value)
		{
			if (name == "NoeVajh")
			{
				// The enum value is compared by its member name through Convert.ToString. A null
				// NoeVajh matches neither name, so both detail properties end up cleared.
				if (Convert.ToString(value) == "Chek")
				{
					if (DaryaftPardakhtChek == null)
					{
						// Only exact runtime types are matched. A plain row gets a new detail
						// whose Chek starts at NazdSandoogh. A DaryaftPardakhtChek instance points
						// the property at itself. Any other subclass leaves the property null.
						if (this.GetType() == typeof(RadifSanadDaryaftPardakht))
						{
							var x = new DaryaftPardakhtChek
							{
								Chek = new Chek()
								{
									AkharinVazeyatChek = VazeyatChek.NazdSandoogh
								}
							};
							this.DaryaftPardakhtChek = x;
						}
						else if (this.GetType() == typeof(DaryaftPardakhtChek))
							this.DaryaftPardakhtChek = (DaryaftPardakhtChek)((object)this);
					}
				}
				else
					this.DaryaftPardakhtChek = null;

				// This check is independent of the Chek branch, so switching from Chek to
				// DaryaftiKartKhan clears the first detail and fills the second.
				if (Convert.ToString(value) == "DaryaftiKartKhan")
				{
					if (DaryaftiKartKhan == null)
					{
						if (this.GetType() == typeof(RadifSanadDaryaftPardakht))
						{
							var x = new DaryaftiKartKhan()
							{
								KartKhan = new KartKhan()
							};
							this.DaryaftiKartKhan = x;
						}
						else if (this.GetType() == typeof(DaryaftiKartKhan))
							this.DaryaftiKartKhan = (DaryaftiKartKhan)((object)this);
					}
				}
				else
					this.DaryaftiKartKhan = null;
			}
			else if (name == "Sanad")
			{
				// The values are copied through the setters, so Mablagh is validated and
				// ShomarehHesabMaID is kept in sync.
				if (DaryaftPardakhtChek != null && DaryaftPardakhtChek.Chek != null)
				{
					this.ShomarehMadrak         = this.DaryaftPardakhtChek.Chek.ShomarehMadrak;
					this.Mablagh = this.DaryaftPardakhtChek.Chek.Mablagh;
					this.ShomarehHesabMa        = this.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
				}
			}
			return base.OnPropertyChanged(name, oldValue, value);
		}

		/// <summary>
		/// Runs base loading first and then sets NoeVajh from the runtime type. The setter triggers
		/// the NoeVajh handling. For example, a loaded DaryaftiKartKhan gets
		/// NoeVajh.DaryaftiKartKhan, its DaryaftPardakhtChek is cleared, and DaryaftiKartKhan is
		/// set to itself. Types not listed keep NoeVajh unchanged.
		/// </summary>
		protected override void AfterLoad()
		{
			base.AfterLoad();
			if (this is Naghdi)
				this.NoeVajh = Forooshgah.NoeVajh.Naghdi;
			else if (this is ElamiehVarizYaBardasht)
				this.NoeVajh = Forooshgah.NoeVajh.ElamiehVarizYaBardasht;
			else if (this is DaryaftiKartKhan)
				this.NoeVajh = Forooshgah.NoeVajh.DaryaftiKartKhan;
			else if (this is DaryaftPardakhtChek)
				this.NoeVajh = Forooshgah.NoeVajh.Chek;
			else if (this is TakhfifNaghdi)
				this.NoeVajh = Forooshgah.NoeVajh.TakhfifNaghdi;
		}

		#region Properties
		/// <summary>
		/// NoeVajh is required but not mapped, so it is not stored and depends on AfterLoad to be
		/// restored.
		/// </summary>
		[Required]
		[NotMapped]
		public virtual Nullable<NoeVajh> NoeVajh
		{
			get
			{
				return _NoeVajh;
			}
			set
			{
				// The field is assigned before validation and notification, so both see the new
				// value.
				var oldValue = _NoeVajh;
				_NoeVajh = value;
				Validate_Enum("NoeVajh", this.NoeVajh);
				OnPropertyChanged("NoeVajh", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="RadifResidVajh")]
		public virtual int RadifResidVajh
		{
			get
			{
				return _RadifResidVajh;
			}
			set
			{
				var oldValue = _RadifResidVajh;
				_RadifResidVajh = value;
				OnPropertyChanged("RadifResidVajh", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="TarafHesab", ManyToOneColumns="TarafHesabID")]
		public virtual TarafHesab TarafHesab
		{
			get
			{
				return _TarafHesab;
			}
			set
			{
				var oldValue = _TarafHesab;
				_TarafHesab = value;
				// The foreign key ID follows the navigation object unless
				// EntityObject.ForeignKeyInsertUpdate is set. A null object yields a null ID.
				if (!EntityObject.ForeignKeyInsertUpdate)
					TarafHesabID = _TarafHesab != null ? _TarafHesab.ID : (Nullable<int>) null;
				OnPropertyChanged("TarafHesab", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="Mablagh")]
		[Required]
		public virtual decimal Mablagh
		{
			get
			{
				return _Mablagh;
			}
			set
			{
				var oldValue = _Mablagh;
				_Mablagh = value;
				Validate_Decimal("Mablagh", Mablagh);
				OnPropertyChanged("Mablagh", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="TarikhDaryaftPardakht")]
		public virtual Nullable<DateTime> TarikhDaryaftPardakht
		{
			get
			{
				return _TarikhDaryaftPardakht;
			}
			set
			{
				var oldValue = _TarikhDaryaftPardakht;
				_TarikhDaryaftPardakht = value;
				OnPropertyChanged("TarikhDaryaftPardakht", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="ShomarehMadrak")]
		public virtual string ShomarehMadrak
		{
			get
			{
				return _ShomarehMadrak;
			}
			set
			{
				var oldValue = _ShomarehMadrak;
				_ShomarehMadrak = value;
				OnPropertyChanged("ShomarehMadrak", oldValue, value);
			}
		}

		[EntityPropertyInfoAttribute(Name="ShomarehHesabMa", ManyToOneColumns="ShomarehHesabMaID")]
		public virtual HesabBanki ShomarehHesabMa
		{
			get
			{
				return _ShomarehHesabMa;
			}
			set
			{
				var oldValue = _ShomarehHesabMa;
				_ShomarehHesabMa = value;
				if (!EntityObject.ForeignKeyInsertUpdate)
					ShomarehHesabMaID = _ShomarehHesabMa != null ? _ShomarehHesabMa.ID : (Nullable<int>) null;
				OnPropertyChanged("ShomarehHesabMa", oldValue, value);
			}
		}

		/// <summary>
		/// The detail objects are not mapped and exist only as the NoeVajh handling leaves them.
		/// </summary>
		[NotMapped]
		public virtual DaryaftPardakhtChek DaryaftPardakhtChek
		{
			get
			{
				return _DaryaftPardakhtChek;
			}
			set
			{
				var oldValue = _DaryaftPardakhtChek;
				_DaryaftPardakhtChek = value;
				OnPropertyChanged("DaryaftPardakhtChek", oldValue, value);
			}
		}

		[NotMapped]
		public virtual DaryaftiKartKhan DaryaftiKartKhan
		{
			get
			{
				return _DaryaftiKartKhan;
			}
			set
			{
				var oldValue = _DaryaftiKartKhan;
				_DaryaftiKartKhan = value;
				OnPropertyChanged("DaryaftiKartKhan", oldValue, value);
			}
		}

		#region ForeingKey
		[EntityPropertyInfoAttribute(Name="TarafHesabID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> TarafHesabID { get; set; }

		[EntityPropertyInfoAttribute(Name="ShomarehHesabMaID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> ShomarehHesabMaID { get; set; }

		/// <summary>
		/// These IDs are not mapped and nothing in this class assigns them.
		/// </summary>
		[NotMapped]
		public virtual Nullable<int> DaryaftPardakhtChekID { get; set; }

		[NotMapped]
		public virtual Nullable<int> DaryaftiKartKhanID { get; set; }

		#endregion ForeingKey
		#endregion Properties

		#region ReferencedProperties
		/// <summary>
		/// Uses a direct cast, so a Sanad of another type throws InvalidCastException, while a null
		/// Sanad returns null.
		/// </summary>
		public virtual SanadDaryaftPardakht SanadDaryaftPardakht 
		{ 
			get 
			{ 
				return (SanadDaryaftPardakht)Sanad; 
			}
		}
		#endregion ReferencedProperties
		public virtual bool NoeVajhAvailable
		{
			get
			{
				// The Available flags test for a non-default value: null for references and
				// nullables, zero for RadifResidVajh and Mablagh.
				return this.NoeVajh != null;
			}
		}

		public virtual bool RadifResidVajhAvailable
		{
			get
			{
				return this.RadifResidVajh != 0;
			}
		}

		public virtual bool TarafHesabAvailable
		{
			get
			{
				return this.TarafHesab != null;
			}
		}

		public virtual bool MablaghAvailable
		{
			get
			{
				return this.Mablagh != 0;
			}
		}

		public virtual bool TarikhDaryaftPardakhtAvailable
		{
			get
			{
				return this.TarikhDaryaftPardakht != null;
			}
		}

		public virtual bool ShomarehMadrakAvailable
		{
			get
			{
				// Only null counts as missing here, so any non-null string is reported as
				// available.
				return this.ShomarehMadrak != null;
			}
		}

		public virtual bool ShomarehHesabMaAvailable
		{
			get
			{
				return this.ShomarehHesabMa != null;
			}
		}

		public virtual bool DaryaftPardakhtChekAvailable
		{
			get
			{
				return this.DaryaftPardakhtChek != null;
			}
		}

		public virtual bool DaryaftiKartKhanAvailable
		{
			get
			{
				return this.DaryaftiKartKhan != null;
			}
		}

		/// <summary>
		/// Applies DefaultDate from the base through the setter, so the change notification runs
		/// during construction.
		/// </summary>
		public RadifSanadDaryaftPardakht() : base()
        {
			if (DefaultDate.HasValue)
			{
				this.TarikhDaryaftPardakht = DefaultDate;
			}
		}

		/// <summary>
		/// Repeats the setter checks for NoeVajh and Mablagh before the base validation, which
		/// covers values that were never assigned.
		/// </summary>
		public override void Validate()
		{
			Validate_Enum("NoeVajh", this.NoeVajh);
			Validate_Decimal("Mablagh", Mablagh);
			base.Validate();
		}

		public override void CustomValidate()
		{
			base.CustomValidate();
			// A zero Mablagh records an error message, and any other amount clears it by passing
			// null.
			SetPropertyError("Mablagh", this.Mablagh == 0 ? "مبلغ نمی تواند صفر باشد." : null);
		}

		/// <summary>
		/// The single-argument overload runs the base first, then string validation for
		/// ShomarehMadrak only.
		/// </summary>
		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			if (name == "ShomarehMadrak")
			{
			Validate_String("ShomarehMadrak", ShomarehMadrak);
			}
		}
	}
}
