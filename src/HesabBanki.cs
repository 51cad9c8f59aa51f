/*
 * Holds a bank-account record as an entity derived from TarafHesab. Each property setter stores
 * the new value and then reports the change with its old and new values. The account number also
 * sets the inherited Nam and is copied to a sister entity, and Title returns it. The two
 * many-to-one references, NoeHesabBanki and Shobeh, keep their integer ID columns in step unless
 * EntityObject.ForeignKeyInsertUpdate is set. The four required members are checked in their
 * setters and again in Validate, before base validation runs.
 */
using System;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "HesabBanki", System = "LayerC")]
	public class HesabBanki : TarafHesab
	{
		/// <summary>
		/// When the reported change is for ShomarehHesabBanki, Nam is overwritten with the account
		/// number after the base handling, so Nam follows the account number. A change reported
		/// under any other name leaves Nam alone.
		/// </summary>
		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			if (name == nameof(ShomarehHesabBanki))
			{
				this.Nam = this.ShomarehHesabBanki;
			}
		}

		#region Public Properties

		/// <summary>
		/// Backing field for the account number, which is marked as both the title property and
		/// required.
		/// </summary>
		private string _ShomarehHesabBanki;
		/// <summary>
		/// Not-Relational

		/// </summary>
		[EntityPropertyInfo(Name = nameof(ShomarehHesabBanki), IsTitleProperty = true)]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual string ShomarehHesabBanki
		{
			get
			{
				return _ShomarehHesabBanki;
			}
			set
			{
				// The field is assigned before Validate_String runs, so the check reads the new
				// value through the getter. The change is then reported with the captured old
				// value, and only after that is the value copied to the sister entity.
				var oldValue = _ShomarehHesabBanki;
				_ShomarehHesabBanki = @value;
				base.Validate_String("ShomarehHesabBanki", this.ShomarehHesabBanki);
				OnPropertyChanged(nameof(ShomarehHesabBanki), oldValue, @value);
				// The copy goes through HesabBankiSisterEntity, which casts SisterEntity to
				// HesabBanki. A non-null sister of any other type makes this setter throw
				// InvalidCastException after the local value is already stored and reported.
				if(SisterEntity != null)
					HesabBankiSisterEntity.ShomarehHesabBanki = @value;
			}
		}


		/// <summary>
		/// Any non-null string counts as available, including an empty one.
		/// </summary>
		public virtual bool ShomarehHesabBankiAvailable
		{
			get
			{
				return ShomarehHesabBanki != null;
			}
		}


		private NoeHesabBanki _NoeHesabBanki;
		/// <summary>
		/// Many-to-One relation
		/// </summary>
		[EntityPropertyInfo(Name = nameof(NoeHesabBanki), ManyToOneColumns = "NoeHesabBankiID")]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual NoeHesabBanki NoeHesabBanki
		{
			get
			{
				return _NoeHesabBanki;
			}
			set
			{
				var oldValue = _NoeHesabBanki;
				_NoeHesabBanki = @value;
				// While the flag is false, the ID column is derived from the reference. For
				// example, a NoeHesabBanki with ID 7 sets NoeHesabBankiID to 7, and null clears it
				// to null. While the flag is true, an ID assigned directly is left as it is.
				if(!EntityObject.ForeignKeyInsertUpdate)
				{
					if(_NoeHesabBanki != null)
						NoeHesabBankiID = (int?)(_NoeHesabBanki).ID;
					else
						NoeHesabBankiID = default(int?);
				}
				// Validation runs after the ID sync, so it sees the reference as stored, even when
				// that is null.
				base.Validate_Entity("NoeHesabBanki", this.NoeHesabBanki);
				OnPropertyChanged(nameof(NoeHesabBanki), oldValue, @value);
			}
		}
		
		public virtual bool NoeHesabBankiAvailable
		{
			get
			{
				return NoeHesabBanki != null;
			}
		}
		
		private ShobehBank _Shobeh;
		/// <summary>
		/// Many-to-One relation
		/// </summary>
		[EntityPropertyInfo(Name = nameof(Shobeh), ManyToOneColumns = "ShobehID")]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual ShobehBank Shobeh
		{
			get
			{
				return _Shobeh;
			}
			set
			{
				var oldValue = _Shobeh;
				_Shobeh = @value;
				// Same rule as NoeHesabBanki: ShobehID follows the branch reference unless
				// EntityObject.ForeignKeyInsertUpdate is true.
				if(!EntityObject.ForeignKeyInsertUpdate)
				{
					if(_Shobeh != null)
						ShobehID = (int?)(_Shobeh).ID;
					else
						ShobehID = default(int?);
				}
				base.Validate_Entity("Shobeh", this.Shobeh);
				OnPropertyChanged(nameof(Shobeh), oldValue, @value);
			}
		}
		
		public virtual bool ShobehAvailable
		{
			get
			{
				return Shobeh != null;
			}
		}
		
		/// <summary>
		/// Optional value: it has no setter validation and does not appear in Validate.
		/// </summary>
		private string _ShomarehSheba;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(ShomarehSheba))]
		public virtual string ShomarehSheba
		{
			get
			{
				return _ShomarehSheba;
			}
			set
			{
				var oldValue = _ShomarehSheba;
				_ShomarehSheba = @value;
				OnPropertyChanged(nameof(ShomarehSheba), oldValue, @value);
			}
		}
		
		
		public virtual bool ShomarehShebaAvailable
		{
			get
			{
				return ShomarehSheba != null;
			}
		}
		
		private string _ShomarehKart;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(ShomarehKart))]
		public virtual string ShomarehKart
		{
			get
			{
				return _ShomarehKart;
			}
			set
			{
				var oldValue = _ShomarehKart;
				_ShomarehKart = @value;
				OnPropertyChanged(nameof(ShomarehKart), oldValue, @value);
			}
		}
		
		
		public virtual bool ShomarehKartAvailable
		{
			get
			{
				return ShomarehKart != null;
			}
		}
		
		/// <summary>
		/// The constructor presets this from EntityObject.DefaultDate when that date is non-null,
		/// so a new instance can already report it as available.
		/// </summary>
		private DateTime? _TarikhEftetahHesab;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(TarikhEftetahHesab))]
		public virtual DateTime? TarikhEftetahHesab
		{
			get
			{
				return _TarikhEftetahHesab;
			}
			set
			{
				var oldValue = _TarikhEftetahHesab;
				_TarikhEftetahHesab = @value;
				OnPropertyChanged(nameof(TarikhEftetahHesab), oldValue, @value);
			}
		}
		
		
		public virtual bool TarikhEftetahHesabAvailable
		{
			get
			{
				return TarikhEftetahHesab != null;
			}
		}
		
		/// <summary>
		/// Required owner name, checked in the setter and again in Validate. The second owner name
		/// below has no such check.
		/// </summary>
		private string _NamSahbHesab1;
		/// <summary>
		/// Not-Relational

		/// </summary>
		[EntityPropertyInfo(Name = nameof(NamSahbHesab1))]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual string NamSahbHesab1
		{
			get
			{
				return _NamSahbHesab1;
			}
			set
			{
				var oldValue = _NamSahbHesab1;
				_NamSahbHesab1 = @value;
				base.Validate_String("NamSahbHesab1", this.NamSahbHesab1);
				OnPropertyChanged(nameof(NamSahbHesab1), oldValue, @value);
			}
		}


		public virtual bool NamSahbHesab1Available
		{
			get
			{
				return NamSahbHesab1 != null;
			}
		}


		private string _NamSahbHesab2;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(NamSahbHesab2))]
		public virtual string NamSahbHesab2
		{
			get
			{
				return _NamSahbHesab2;
			}
			set
			{
				var oldValue = _NamSahbHesab2;
				_NamSahbHesab2 = @value;
				OnPropertyChanged(nameof(NamSahbHesab2), oldValue, @value);
			}
		}
		
		
		public virtual bool NamSahbHesab2Available
		{
			get
			{
				return NamSahbHesab2 != null;
			}
		}
		
		/// <summary>
		/// Three states are possible: null means not set. HesabFaalAstAvailable is true for both
		/// true and false, and false only for null.
		/// </summary>
		private bool? _HesabFaalAst;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(HesabFaalAst))]
		public virtual bool? HesabFaalAst
		{
			get
			{
				return _HesabFaalAst;
			}
			set
			{
				var oldValue = _HesabFaalAst;
				_HesabFaalAst = @value;
				OnPropertyChanged(nameof(HesabFaalAst), oldValue, @value);
			}
		}
		
		
		public virtual bool HesabFaalAstAvailable
		{
			get
			{
				return HesabFaalAst != null;
			}
		}
		
		/// <summary>
		/// Tri-state like HesabFaalAst; its Available property is false only when the value is
		/// null.
		/// </summary>
		private bool? _HesabMottaselBehKart;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(HesabMottaselBehKart))]
		public virtual bool? HesabMottaselBehKart
		{
			get
			{
				return _HesabMottaselBehKart;
			}
			set
			{
				var oldValue = _HesabMottaselBehKart;
				_HesabMottaselBehKart = @value;
				OnPropertyChanged(nameof(HesabMottaselBehKart), oldValue, @value);
			}
		}
		
		
		public virtual bool HesabMottaselBehKartAvailable
		{
			get
			{
				return HesabMottaselBehKart != null;
			}
		}
		
		private string _CodeTafsiliHesabBanki;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(CodeTafsiliHesabBanki))]
		public virtual string CodeTafsiliHesabBanki
		{
			get
			{
				return _CodeTafsiliHesabBanki;
			}
			set
			{
				var oldValue = _CodeTafsiliHesabBanki;
				_CodeTafsiliHesabBanki = @value;
				OnPropertyChanged(nameof(CodeTafsiliHesabBanki), oldValue, @value);
			}
		}
		
		
		public virtual bool CodeTafsiliHesabBankiAvailable
		{
			get
			{
				return CodeTafsiliHesabBanki != null;
			}
		}
		
		private string _GoroohAsnadDaryaftani;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(GoroohAsnadDaryaftani))]
		public virtual string GoroohAsnadDaryaftani
		{
			get
			{
				return _GoroohAsnadDaryaftani;
			}
			set
			{
				var oldValue = _GoroohAsnadDaryaftani;
				_GoroohAsnadDaryaftani = @value;
				OnPropertyChanged(nameof(GoroohAsnadDaryaftani), oldValue, @value);
			}
		}
		
		
		public virtual bool GoroohAsnadDaryaftaniAvailable
		{
			get
			{
				return GoroohAsnadDaryaftani != null;
			}
		}
		
		private string _GoroohAsnadPardakhtani;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(GoroohAsnadPardakhtani))]
		public virtual string GoroohAsnadPardakhtani
		{
			get
			{
				return _GoroohAsnadPardakhtani;
			}
			set
			{
				var oldValue = _GoroohAsnadPardakhtani;
				_GoroohAsnadPardakhtani = @value;
				OnPropertyChanged(nameof(GoroohAsnadPardakhtani), oldValue, @value);
			}
		}
		
		
		public virtual bool GoroohAsnadPardakhtaniAvailable
		{
			get
			{
				return GoroohAsnadPardakhtani != null;
			}
		}
		
		private int _Karmozd;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(Karmozd))]
		public virtual int Karmozd
		{
			get
			{
				return _Karmozd;
			}
			set
			{
				var oldValue = _Karmozd;
				_Karmozd = @value;
				OnPropertyChanged(nameof(Karmozd), oldValue, @value);
			}
		}
		
		
		/// <summary>
		/// Zero is treated as unset. Karmozd = 0 reports false and Karmozd = -5 reports true, so a
		/// genuine zero fee cannot be told apart from a missing one.
		/// </summary>
		public virtual bool KarmozdAvailable
		{
			get
			{
				return Karmozd != default(int);
			}
		}
		
		/// <summary>
		/// Same zero-means-unset rule as Karmozd applies to SaghfGheymat.
		/// </summary>
		private int _SaghfGheymat;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(SaghfGheymat))]
		public virtual int SaghfGheymat
		{
			get
			{
				return _SaghfGheymat;
			}
			set
			{
				var oldValue = _SaghfGheymat;
				_SaghfGheymat = @value;
				OnPropertyChanged(nameof(SaghfGheymat), oldValue, @value);
			}
		}
		
		
		public virtual bool SaghfGheymatAvailable
		{
			get
			{
				return SaghfGheymat != default(int);
			}
		}
		
		private string _SarfaslKarmozd;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(SarfaslKarmozd))]
		public virtual string SarfaslKarmozd
		{
			get
			{
				return _SarfaslKarmozd;
			}
			set
			{
				var oldValue = _SarfaslKarmozd;
				_SarfaslKarmozd = @value;
				OnPropertyChanged(nameof(SarfaslKarmozd), oldValue, @value);
			}
		}
		
		
		public virtual bool SarfaslKarmozdAvailable
		{
			get
			{
				return SarfaslKarmozd != null;
			}
		}
		
		/// <summary>
		/// The opening balance uses the same rule: a balance of exactly 0 makes
		/// MandehAvalDorehAvailable false.
		/// </summary>
		private int _MandehAvalDoreh;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(MandehAvalDoreh))]
		public virtual int MandehAvalDoreh
		{
			get
			{
				return _MandehAvalDoreh;
			}
			set
			{
				var oldValue = _MandehAvalDoreh;
				_MandehAvalDoreh = @value;
				OnPropertyChanged(nameof(MandehAvalDoreh), oldValue, @value);
			}
		}
		
		
		public virtual bool MandehAvalDorehAvailable
		{
			get
			{
				return MandehAvalDoreh != default(int);
			}
		}
		
		/// <summary>
		/// Debit and credit turnover below are plain ints with no validation. Their Available flags
		/// are false at 0.
		/// </summary>
		private int _GardeshBedehkar;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(GardeshBedehkar))]
		public virtual int GardeshBedehkar
		{
			get
			{
				return _GardeshBedehkar;
			}
			set
			{
				var oldValue = _GardeshBedehkar;
				_GardeshBedehkar = @value;
				OnPropertyChanged(nameof(GardeshBedehkar), oldValue, @value);
			}
		}
		
		
		public virtual bool GardeshBedehkarAvailable
		{
			get
			{
				return GardeshBedehkar != default(int);
			}
		}
		
		private int _GardeshBestankar;
		/// <summary>
		/// Not-Relational
		/// </summary>
		[EntityPropertyInfo(Name = nameof(GardeshBestankar))]
		public virtual int GardeshBestankar
		{
			get
			{
				return _GardeshBestankar;
			}
			set
			{
				var oldValue = _GardeshBestankar;
				_GardeshBestankar = @value;
				OnPropertyChanged(nameof(GardeshBestankar), oldValue, @value);
			}
		}
		
		
		public virtual bool GardeshBestankarAvailable
		{
			get
			{
				return GardeshBestankar != default(int);
			}
		}



		#endregion Public Properties
		#region Public Scalar Properties
		# region NoeHesabBanki_ID
		/// <summary>
		/// Plain auto-property: assigning the ID directly does not load or replace the
		/// NoeHesabBanki reference. Only the reference setter writes this, and only while
		/// EntityObject.ForeignKeyInsertUpdate is false.
		/// </summary>
		[EntityPropertyInfo(Name = nameof(NoeHesabBankiID), IsForeignKeyProperty = true)]
		public virtual int? NoeHesabBankiID { get; set; }
		#endregion

		#region Shobeh_ID
		/// <summary>
		/// Same as NoeHesabBankiID: this is set from Shobeh by its setter and is otherwise
		/// independent of the reference.
		/// </summary>
		[EntityPropertyInfo(Name = nameof(ShobehID), IsForeignKeyProperty = true)]
		public virtual int? ShobehID { get; set; }
		#endregion
		#endregion
		#region Title

		/// <summary>
		/// Returns the account number, so the title is null until ShomarehHesabBanki is assigned.
		/// </summary>
		public override string Title
		{
		    get {
				return ShomarehHesabBanki;
		    }
		}
		#endregion


		/// <summary>
		/// A typed view over the inherited SisterEntity. The setter stores any HesabBanki, while
		/// the getter's cast throws if SisterEntity holds another type.
		/// </summary>
		public virtual HesabBanki HesabBankiSisterEntity
		{
		    get {
				return (HesabBanki)SisterEntity;
		    }
		    set {
				SisterEntity = value;
		    }
		}

		#region Constructors
		/// <summary>
		/// The base constructor runs first. The default date is then assigned through the property
		/// setter, so a change for TarikhEftetahHesab is reported during construction.
		/// </summary>
		public HesabBanki() : base ()
		{
			if( EntityObject.DefaultDate != null)
			{
				TarikhEftetahHesab = EntityObject.DefaultDate;
			}
		}
		#endregion Constructors
		
		/// <summary>
		/// The four required members are rechecked here because a setter that was never called
		/// never validated its value, for example on a freshly constructed instance. The base
		/// validation runs last.
		/// </summary>
		public override void Validate()
		{
			Validate_String("ShomarehHesabBanki", this.ShomarehHesabBanki);
			Validate_Entity("NoeHesabBanki", this.NoeHesabBanki);
			Validate_Entity("Shobeh", this.Shobeh);
			Validate_String("NamSahbHesab1", this.NamSahbHesab1);
			base.Validate();
		}
	}
}
