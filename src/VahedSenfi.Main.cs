/*
 * Holds one VahedSenfi record as a mapped entity: scalar fields, nullable enum fields, four
 * many-to-one references with their nullable ID columns, and matching Available flags. Every
 * mapped setter keeps the previous value, stores the new one, then hands both to
 * OnPropertyChanged. Reference setters also copy the referenced object's ID into the foreign-key
 * property unless ForeignKeyInsertUpdate is set. The Nam setter, Validate and CustomValidate add
 * validation on top of this plain storage.
 */
namespace Forooshgah
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Drawing;
	using Mercury.Framework;
	using Forooshgah;
	
	[EntityInfo(
		Name="VahedSenfi")]
	public partial class VahedSenfi : EntityObject
	{
		/// <summary>
		/// Identity key produced by the database; an instance whose ID was never assigned holds 0,
		/// which Identifier renders as "0".
		/// </summary>
		[EntityPropertyInfo(Name="ID", Identifier=true)]
		[Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override Int32 ID
		{
			get
			{
				return this._ID;
			}
		
			set
			{
				// Captured before assignment because OnPropertyChanged needs the previous value;
				// no equality check is made, so assigning the same value again still raises the
				// notification, here and in every other mapped setter.
				var oldValue = this._ID;
				this._ID = value;
			    this.OnPropertyChanged("ID", oldValue, value);
			}
		}
		private Int32 _ID;
		
		/// <summary>
		/// Only property whose setter validates: Validate_String runs after the field is stored and
		/// before the change notification, and Validate runs the same check again for the whole
		/// entity.
		/// </summary>
		[EntityPropertyInfo(Name="Nam")]
		[Required]
		public virtual String Nam
		{
			get
			{
				return this._Nam;
			}
		
			set
			{
				var oldValue = this._Nam;
				this._Nam = value;
			    // Reads back through the getter, so the freshly assigned value is the one checked.
			    Validate_String("Nam", this.Nam);
			    this.OnPropertyChanged("Nam", oldValue, value);
			}
		}
		private String _Nam;
		
		[EntityPropertyInfo(Name="CodeEghtesadiGhadim")]
		public virtual String CodeEghtesadiGhadim
		{
			get
			{
				return this._CodeEghtesadiGhadim;
			}
		
			set
			{
				var oldValue = this._CodeEghtesadiGhadim;
				this._CodeEghtesadiGhadim = value;
			    this.OnPropertyChanged("CodeEghtesadiGhadim", oldValue, value);
			}
		}
		private String _CodeEghtesadiGhadim;
		
		/// <summary>
		/// When OmoomiSettings.SooratHesabElectronicDaraei is true, CustomValidate marks this
		/// Required if it is null, empty or exactly "0"; for example "0" fails while "00" passes.
		/// </summary>
		[EntityPropertyInfo(Name="CodeEghtesadiJadid")]
		public virtual String CodeEghtesadiJadid
		{
			get
			{
				return this._CodeEghtesadiJadid;
			}
		
			set
			{
				var oldValue = this._CodeEghtesadiJadid;
				this._CodeEghtesadiJadid = value;
			    this.OnPropertyChanged("CodeEghtesadiJadid", oldValue, value);
			}
		}
		private String _CodeEghtesadiJadid;
		
		[EntityPropertyInfo(Name="CodeMelli")]
		public virtual String CodeMelli
		{
			get
			{
				return this._CodeMelli;
			}
		
			set
			{
				var oldValue = this._CodeMelli;
				this._CodeMelli = value;
			    this.OnPropertyChanged("CodeMelli", oldValue, value);
			}
		}
		private String _CodeMelli;
		
		/// <summary>
		/// Nullable so the company type can stay unset; NoeSherkatAvailable reports whether it
		/// holds a value.
		/// </summary>
		[EntityPropertyInfo(Name="NoeSherkat")]
		public virtual NoeSherkat? NoeSherkat
		{
			get
			{
				return this._NoeSherkat;
			}
		
			set
			{
				var oldValue = this._NoeSherkat;
				this._NoeSherkat = value;
			    this.OnPropertyChanged("NoeSherkat", oldValue, value);
			}
		}
		private NoeSherkat? _NoeSherkat;
		
		[EntityPropertyInfo(Name="CodePosti")]
		public virtual String CodePosti
		{
			get
			{
				return this._CodePosti;
			}
		
			set
			{
				var oldValue = this._CodePosti;
				this._CodePosti = value;
			    this.OnPropertyChanged("CodePosti", oldValue, value);
			}
		}
		private String _CodePosti;
		
		/// <summary>
		/// Many-to-one reference backed by the KeshvarID column named in ManyToOneColumns; Shahr,
		/// EdarehKolOmoorMaliati and Ostan follow the same pattern.
		/// </summary>
		[EntityPropertyInfo(Name="Keshvar", ManyToOneColumns="KeshvarID")]
		public virtual Keshvar Keshvar
		{
			get
			{
				return this._Keshvar;
			}
		
			set
			{
				var oldValue = this._Keshvar;
				this._Keshvar = value;
				// When ForeignKeyInsertUpdate is false the ID is kept in step: assigning a Keshvar
				// whose ID is 7 sets KeshvarID to 7, and assigning null sets KeshvarID to null.
				// When it is true, KeshvarID is left as it was.
				if (! ForeignKeyInsertUpdate)
				{
						if (this._Keshvar != null)
							this.KeshvarID = this._Keshvar.ID;
						else
							this.KeshvarID = null;
				}
			    // Raised after the ID sync, so handlers already see the matching KeshvarID.
			    this.OnPropertyChanged("Keshvar", oldValue, value);
			}
		}
		private Keshvar _Keshvar;
		
		[EntityPropertyInfo(Name="PishShomarehTelephone")]
		public virtual String PishShomarehTelephone
		{
			get
			{
				return this._PishShomarehTelephone;
			}
		
			set
			{
				var oldValue = this._PishShomarehTelephone;
				this._PishShomarehTelephone = value;
			    this.OnPropertyChanged("PishShomarehTelephone", oldValue, value);
			}
		}
		private String _PishShomarehTelephone;
		
		[EntityPropertyInfo(Name="Telephone")]
		public virtual String Telephone
		{
			get
			{
				return this._Telephone;
			}
		
			set
			{
				var oldValue = this._Telephone;
				this._Telephone = value;
			    this.OnPropertyChanged("Telephone", oldValue, value);
			}
		}
		private String _Telephone;
		
		[EntityPropertyInfo(Name="Doornegar")]
		public virtual String Doornegar
		{
			get
			{
				return this._Doornegar;
			}
		
			set
			{
				var oldValue = this._Doornegar;
				this._Doornegar = value;
			    this.OnPropertyChanged("Doornegar", oldValue, value);
			}
		}
		private String _Doornegar;
		
		[EntityPropertyInfo(Name="ShomarehSabt")]
		public virtual String ShomarehSabt
		{
			get
			{
				return this._ShomarehSabt;
			}
		
			set
			{
				var oldValue = this._ShomarehSabt;
				this._ShomarehSabt = value;
			    this.OnPropertyChanged("ShomarehSabt", oldValue, value);
			}
		}
		private String _ShomarehSabt;
		
		[EntityPropertyInfo(Name="Address")]
		public virtual String Address
		{
			get
			{
				return this._Address;
			}
		
			set
			{
				var oldValue = this._Address;
				this._Address = value;
			    this.OnPropertyChanged("Address", oldValue, value);
			}
		}
		private String _Address;
		
		[EntityPropertyInfo(Name="Shahr", ManyToOneColumns="ShahrID")]
		public virtual Shahr Shahr
		{
			get
			{
				return this._Shahr;
			}
		
			set
			{
				var oldValue = this._Shahr;
				this._Shahr = value;
				// Same sync as Keshvar: ShahrID follows Shahr.ID, or becomes null when Shahr is
				// cleared, unless ForeignKeyInsertUpdate is set.
				if (! ForeignKeyInsertUpdate)
				{
						if (this._Shahr != null)
							this.ShahrID = this._Shahr.ID;
						else
							this.ShahrID = null;
				}
			    this.OnPropertyChanged("Shahr", oldValue, value);
			}
		}
		private Shahr _Shahr;
		
		[EntityPropertyInfo(Name="EdarehKolOmoorMaliati", ManyToOneColumns="EdarehKolOmoorMaliatiID")]
		public virtual EdarehKolOmoorMaliati EdarehKolOmoorMaliati
		{
			get
			{
				return this._EdarehKolOmoorMaliati;
			}
		
			set
			{
				var oldValue = this._EdarehKolOmoorMaliati;
				this._EdarehKolOmoorMaliati = value;
				// EdarehKolOmoorMaliatiID is synced the same way.
				if (! ForeignKeyInsertUpdate)
				{
						if (this._EdarehKolOmoorMaliati != null)
							this.EdarehKolOmoorMaliatiID = this._EdarehKolOmoorMaliati.ID;
						else
							this.EdarehKolOmoorMaliatiID = null;
				}
			    this.OnPropertyChanged("EdarehKolOmoorMaliati", oldValue, value);
			}
		}
		private EdarehKolOmoorMaliati _EdarehKolOmoorMaliati;
		
		[EntityPropertyInfo(Name="CodeRahgiri")]
		public virtual String CodeRahgiri
		{
			get
			{
				return this._CodeRahgiri;
			}
		
			set
			{
				var oldValue = this._CodeRahgiri;
				this._CodeRahgiri = value;
			    this.OnPropertyChanged("CodeRahgiri", oldValue, value);
			}
		}
		private String _CodeRahgiri;
		
		[EntityPropertyInfo(Name="VazeyatSabtNamCodeEghtesadi")]
		public virtual VazeyatSabtNamCodeEghtesadi? VazeyatSabtNamCodeEghtesadi
		{
			get
			{
				return this._VazeyatSabtNamCodeEghtesadi;
			}
		
			set
			{
				var oldValue = this._VazeyatSabtNamCodeEghtesadi;
				this._VazeyatSabtNamCodeEghtesadi = value;
			    this.OnPropertyChanged("VazeyatSabtNamCodeEghtesadi", oldValue, value);
			}
		}
		private VazeyatSabtNamCodeEghtesadi? _VazeyatSabtNamCodeEghtesadi;
		
		/// <summary>
		/// The attribute declares Image as the type while the value stays a byte array; nothing in
		/// this class converts between the two.
		/// </summary>
		[EntityPropertyInfo(Name="Logo", Type=typeof(Image))]
		public virtual Byte[] Logo
		{
			get
			{
				return this._Logo;
			}
		
			set
			{
				var oldValue = this._Logo;
				this._Logo = value;
			    this.OnPropertyChanged("Logo", oldValue, value);
			}
		}
		private Byte[] _Logo;
		
		[EntityPropertyInfo(Name="NamMoadi")]
		public virtual String NamMoadi
		{
			get
			{
				return this._NamMoadi;
			}
		
			set
			{
				var oldValue = this._NamMoadi;
				this._NamMoadi = value;
			    this.OnPropertyChanged("NamMoadi", oldValue, value);
			}
		}
		private String _NamMoadi;
		
		/// <summary>
		/// Both the DefaultValue attribute and the field initializer use Irani, so a new instance
		/// starts with Tabeiat set and TabeiatAvailable true until null is assigned.
		/// </summary>
		[EntityPropertyInfo(Name="Tabeiat")]
		[DefaultValue(Forooshgah.Tabeiat.Irani)]
		public virtual Tabeiat? Tabeiat
		{
			get
			{
				return this._Tabeiat;
			}
		
			set
			{
				var oldValue = this._Tabeiat;
				this._Tabeiat = value;
			    this.OnPropertyChanged("Tabeiat", oldValue, value);
			}
		}
		private Tabeiat? _Tabeiat=Forooshgah.Tabeiat.Irani;
		
		[EntityPropertyInfo(Name="Ostan", ManyToOneColumns="OstanID")]
		public virtual Ostan Ostan
		{
			get
			{
				return this._Ostan;
			}
		
			set
			{
				var oldValue = this._Ostan;
				this._Ostan = value;
				// OstanID follows Ostan.ID, or null, under the same ForeignKeyInsertUpdate rule.
				if (! ForeignKeyInsertUpdate)
				{
						if (this._Ostan != null)
							this.OstanID = this._Ostan.ID;
						else
							this.OstanID = null;
				}
			    this.OnPropertyChanged("Ostan", oldValue, value);
			}
		}
		private Ostan _Ostan;
		
		[EntityPropertyInfo(Name="TelephoneHamrah")]
		public virtual String TelephoneHamrah
		{
			get
			{
				return this._TelephoneHamrah;
			}
		
			set
			{
				var oldValue = this._TelephoneHamrah;
				this._TelephoneHamrah = value;
			    this.OnPropertyChanged("TelephoneHamrah", oldValue, value);
			}
		}
		private String _TelephoneHamrah;
		
		/// <summary>
		/// Under the same setting as CodeEghtesadiJadid, CustomValidate accepts null, empty, or
		/// exactly six characters drawn from A-H, K, M-P, R-U, W-Z and 1-9; "A1B2C3" passes, while
		/// "ABCDE" (five characters), lowercase letters, or any value containing I, J, L, Q, V or 0
		/// fails.
		/// </summary>
		[EntityPropertyInfo(Name="ShenasehHafezehMaliati")]
		public virtual String ShenasehHafezehMaliati
		{
			get
			{
				return this._ShenasehHafezehMaliati;
			}
		
			set
			{
				var oldValue = this._ShenasehHafezehMaliati;
				this._ShenasehHafezehMaliati = value;
			    this.OnPropertyChanged("ShenasehHafezehMaliati", oldValue, value);
			}
		}
		private String _ShenasehHafezehMaliati;
		
		[EntityPropertyInfo(Name="TaxTissToken")]
		public virtual String TaxTissToken
		{
			get
			{
				return this._TaxTissToken;
			}
		
			set
			{
				var oldValue = this._TaxTissToken;
				this._TaxTissToken = value;
			    this.OnPropertyChanged("TaxTissToken", oldValue, value);
			}
		}
		private String _TaxTissToken;
		
		/// <summary>
		/// Foreign-key columns are plain auto-properties: setting one directly raises no change
		/// notification and does not load or replace the navigation property, so KeshvarID and
		/// Keshvar can disagree until the reference is reassigned.
		/// </summary>
		[EntityPropertyInfo(Name="KeshvarID", IsForeignKeyProperty=true)]
		public virtual Int32? KeshvarID { get; set; }
		
		[EntityPropertyInfo(Name="ShahrID", IsForeignKeyProperty=true)]
		public virtual Int32? ShahrID { get; set; }
		
		[EntityPropertyInfo(Name="EdarehKolOmoorMaliatiID", IsForeignKeyProperty=true)]
		public virtual Int32? EdarehKolOmoorMaliatiID { get; set; }
		
		[EntityPropertyInfo(Name="OstanID", IsForeignKeyProperty=true)]
		public virtual Int32? OstanID { get; set; }
		
		
		/// <summary>
		/// Each Available flag is only a null test on its property; an empty string still counts as
		/// available, so NamAvailable is true for "".
		/// </summary>
		public virtual bool NamAvailable {
			get { return this.Nam != null; }
		}
		
		public virtual bool CodeEghtesadiGhadimAvailable {
			get { return this.CodeEghtesadiGhadim != null; }
		}
		
		public virtual bool CodeEghtesadiJadidAvailable {
			get { return this.CodeEghtesadiJadid != null; }
		}
		
		public virtual bool CodeMelliAvailable {
			get { return this.CodeMelli != null; }
		}
		
		public virtual bool NoeSherkatAvailable {
			get { return this.NoeSherkat != null; }
		}
		
		public virtual bool CodePostiAvailable {
			get { return this.CodePosti != null; }
		}
		
		public virtual bool KeshvarAvailable {
			get { return this.Keshvar != null; }
		}
		
		public virtual bool PishShomarehTelephoneAvailable {
			get { return this.PishShomarehTelephone != null; }
		}
		
		public virtual bool TelephoneAvailable {
			get { return this.Telephone != null; }
		}
		
		public virtual bool DoornegarAvailable {
			get { return this.Doornegar != null; }
		}
		
		public virtual bool ShomarehSabtAvailable {
			get { return this.ShomarehSabt != null; }
		}
		
		public virtual bool AddressAvailable {
			get { return this.Address != null; }
		}
		
		public virtual bool ShahrAvailable {
			get { return this.Shahr != null; }
		}
		
		public virtual bool EdarehKolOmoorMaliatiAvailable {
			get { return this.EdarehKolOmoorMaliati != null; }
		}
		
		public virtual bool CodeRahgiriAvailable {
			get { return this.CodeRahgiri != null; }
		}
		
		public virtual bool VazeyatSabtNamCodeEghtesadiAvailable {
			get { return this.VazeyatSabtNamCodeEghtesadi != null; }
		}
		
		/// <summary>
		/// A zero-length array counts as available; only null does not.
		/// </summary>
		public virtual bool LogoAvailable {
			get { return this.Logo != null; }
		}
		
		public virtual bool NamMoadiAvailable {
			get { return this.NamMoadi != null; }
		}
		
		public virtual bool TabeiatAvailable {
			get { return this.Tabeiat != null; }
		}
		
		public virtual bool OstanAvailable {
			get { return this.Ostan != null; }
		}
		
		public virtual bool TelephoneHamrahAvailable {
			get { return this.TelephoneHamrah != null; }
		}
		
		public virtual bool ShenasehHafezehMaliatiAvailable {
			get { return this.ShenasehHafezehMaliati != null; }
		}
		
		public virtual bool TaxTissTokenAvailable {
			get { return this.TaxTissToken != null; }
		}
		
		/// <summary>
		/// Built from ID alone; for example ID 42 gives "42".
		/// </summary>
		public override string Identifier
		{
			get { return this.ID.ToString(); }
		}
	}
	
}
