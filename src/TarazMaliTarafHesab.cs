using Mercury.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;



namespace Forooshgah
{
	/// <summary>
	/// One ledger row for a trading party, read from TarazMaliTarafHesabView, carrying document,
	/// amount, running balance and cheque status fields.
	/// </summary>
	[EntityInfo(Name = "TarazMaliTarafHesab", View = "TarazMaliTarafHesabView")]
	public class TarazMaliTarafHesab : EntityObject
	{
		/// <summary>
		/// Setter should use _ID.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[Required]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public override int ID 
		{
			get 
			{
				return _ID;
			}
			set 
			{
				object __old = _ID;
				_ID = value;
				OnPropertyChanged("ID", __old, value);
			}
		}
		/// <summary>
		/// Setter should use _sanadID.
		/// </summary>
		[EntityPropertyInfo(Name = "sanadID")]
		public virtual int sanadID
		{
			get 
			{
				return _sanadID;
			}
			set 
			{
				object __old = _sanadID;
				_sanadID = value;
				OnPropertyChanged("sanadID", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ShomarehSanad.
		/// </summary>
		[EntityPropertyInfo(Name = "ShomarehSanad")]
		public virtual int ShomarehSanad
		{
			get 
			{
				return _ShomarehSanad;
			}
			set 
			{
				object __old = _ShomarehSanad;
				_ShomarehSanad = value;
				OnPropertyChanged("ShomarehSanad", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _TarikhShamsi.
		/// </summary>
		[EntityPropertyInfo(Name = "TarikhShamsi")]
		public virtual string TarikhShamsi
		{
			get 
			{
				return _TarikhShamsi;
			}
			set 
			{
				object __old = _TarikhShamsi;
				_TarikhShamsi = value;
				OnPropertyChanged("TarikhShamsi", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Tarikh.
		/// </summary>
		[EntityPropertyInfo(Name = "Tarikh")]
		public virtual DateTime? Tarikh
		{
			get 
			{
				return _Tarikh;
			}
			set 
			{
				object __old = _Tarikh;
				_Tarikh = value;
				OnPropertyChanged("Tarikh", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _SharhSanad.
		/// </summary>
		[EntityPropertyInfo(Name = "SharhSanad")]
		public virtual string SharhSanad
		{
			get 
			{
				return _SharhSanad;
			}
			set 
			{
				object __old = _SharhSanad;
				_SharhSanad = value;
				OnPropertyChanged("SharhSanad", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Meghdar.
		/// </summary>
		[EntityPropertyInfo(Name = "Meghdar")]
		public virtual decimal Meghdar
		{
			get 
			{
				return _Meghdar;
			}
			set 
			{
				object __old = _Meghdar;
				_Meghdar = value;
				OnPropertyChanged("Meghdar", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _BahayeVahed.
		/// </summary>
		[EntityPropertyInfo(Name = "BahayeVahed")]
		public virtual decimal BahayeVahed
		{
			get 
			{
				return _BahayeVahed;
			}
			set 
			{
				object __old = _BahayeVahed;
				_BahayeVahed = value;
				OnPropertyChanged("BahayeVahed", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Bedehkar.
		/// </summary>
		[EntityPropertyInfo(Name = "Bedehkar")]
		public virtual decimal Bedehkar
		{
			get 
			{
				return _Bedehkar;
			}
			set 
			{
				object __old = _Bedehkar;
				_Bedehkar = value;
				OnPropertyChanged("Bedehkar", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Bestankar.
		/// </summary>
		[EntityPropertyInfo(Name = "Bestankar")]
		public virtual decimal Bestankar
		{
			get 
			{
				return _Bestankar;
			}
			set 
			{
				object __old = _Bestankar;
				_Bestankar = value;
				OnPropertyChanged("Bestankar", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _SanadType.
		/// </summary>
		[EntityPropertyInfo(Name = "SanadType")]
		public virtual string SanadType
		{
			get 
			{
				return _SanadType;
			}
			set 
			{
				object __old = _SanadType;
				_SanadType = value;
				OnPropertyChanged("SanadType", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _RadifType.
		/// </summary>
		[EntityPropertyInfo(Name = "RadifType")]
		public virtual string RadifType
		{
			get 
			{
				return _RadifType;
			}
			set 
			{
				object __old = _RadifType;
				_RadifType = value;
				OnPropertyChanged("RadifType", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _MandehTajamoei.
		/// </summary>
		[EntityPropertyInfo(Name = "MandehTajamoei")]
		public virtual decimal MandehTajamoei
		{
			get 
			{
				return _MandehTajamoei;
			}
			set 
			{
				object __old = _MandehTajamoei;
				_MandehTajamoei = value;
				OnPropertyChanged("MandehTajamoei", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Tozihat.
		/// </summary>
		[EntityPropertyInfo(Name = "Tozihat")]
		public virtual string Tozihat
		{
			get 
			{
				return _Tozihat;
			}
			set 
			{
				object __old = _Tozihat;
				_Tozihat = value;
				OnPropertyChanged("Tozihat", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ShomarehMadrak.
		/// </summary>
		[EntityPropertyInfo(Name = "ShomarehMadrak")]
		public virtual string ShomarehMadrak
		{
			get 
			{
				return _ShomarehMadrak;
			}
			set 
			{
				object __old = _ShomarehMadrak;
				_ShomarehMadrak = value;
				OnPropertyChanged("ShomarehMadrak", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _AkharinVazeyatChek.
		/// </summary>
		[EntityPropertyInfo(Name = "AkharinVazeyatChek")]
		public virtual global::Forooshgah.VazeyatChek? AkharinVazeyatChek
		{
			get 
			{
				return _AkharinVazeyatChek;
			}
			set 
			{
				object __old = _AkharinVazeyatChek;
				_AkharinVazeyatChek = value;
				OnPropertyChanged("AkharinVazeyatChek", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _TarikhChek.
		/// </summary>
		[EntityPropertyInfo(Name = "TarikhChek")]
		public virtual DateTime? TarikhChek
		{
			get 
			{
				return _TarikhChek;
			}
			set 
			{
				object __old = _TarikhChek;
				_TarikhChek = value;
				OnPropertyChanged("TarikhChek", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _TozihatSanad.
		/// </summary>
		[EntityPropertyInfo(Name = "TozihatSanad")]
		public virtual string TozihatSanad
		{
			get 
			{
				return _TozihatSanad;
			}
			set 
			{
				object __old = _TozihatSanad;
				_TozihatSanad = value;
				OnPropertyChanged("TozihatSanad", __old, value);
			}
		}

		private int _ID;
		private int _sanadID;
		private int _ShomarehSanad;
		private string _TarikhShamsi;
		private DateTime? _Tarikh;
		private string _SharhSanad;
		private decimal _Meghdar;
		private decimal _BahayeVahed;
		private decimal _Bedehkar;
		private decimal _Bestankar;
		private string _SanadType;
		private string _RadifType;
		private decimal _MandehTajamoei;
		private string _Tozihat;
		private string _ShomarehMadrak;
		private global::Forooshgah.VazeyatChek? _AkharinVazeyatChek;
		private DateTime? _TarikhChek;
		private string _TozihatSanad;

		/// <summary>
		/// A status counts as gone out of hand if it is VosoolShodeh, KharjShodeh, MostaradShodeh
		/// or NaghdShodeh.
		/// </summary>
		public virtual bool AkharinVazeyatChekKharejShodeh
		{
			get { return AkharinVazeyatChek == global::Forooshgah.VazeyatChek.VosoolShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.KharjShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.MostaradShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.NaghdShodeh; }
		}

		/// <summary>
		/// MostaradShodeh is also listed in KharejShodeh, so a cheque with that status makes both
		/// flags true at once.
		/// </summary>
		public virtual bool AkharinVazeyatChekNazdMa
		{
			get { return AkharinVazeyatChek == global::Forooshgah.VazeyatChek.NazdSandoogh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.OdatShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.BargashtShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.SaderShodeh || AkharinVazeyatChek == global::Forooshgah.VazeyatChek.MostaradShodeh; }
		}

		/// <summary>
		/// Only VagozarShodeh counts as held by the bank.
		/// </summary>
		public virtual bool AkharinVazeyatChekNazdBank
		{
			get { return AkharinVazeyatChek == global::Forooshgah.VazeyatChek.VagozarShodeh; }
		}

		/// <summary>
		/// Only TahvilShodeh counts as held by the other party.
		/// </summary>
		public virtual bool AkharinVazeyatChekNazdAnha
		{
			get { return AkharinVazeyatChek == global::Forooshgah.VazeyatChek.TahvilShodeh; }
		}

		/// <summary>
		/// Zero, null and false all count as not set here, so a genuine zero Bedehkar, Bestankar or
		/// MandehTajamoei reads as absent.
		/// </summary>
		public virtual bool sanadIDAvailable
		{
			get { return sanadID != 0; }
		}

		public virtual bool ShomarehSanadAvailable
		{
			get { return ShomarehSanad != 0; }
		}

		public virtual bool TarikhShamsiAvailable
		{
			get { return TarikhShamsi != null; }
		}

		public virtual bool TarikhAvailable
		{
			get { return Tarikh != null; }
		}

		public virtual bool SharhSanadAvailable
		{
			get { return SharhSanad != null; }
		}

		public virtual bool MeghdarAvailable
		{
			get { return Meghdar != 0; }
		}

		public virtual bool BahayeVahedAvailable
		{
			get { return BahayeVahed != 0; }
		}

		public virtual bool BedehkarAvailable
		{
			get { return Bedehkar != 0; }
		}

		public virtual bool BestankarAvailable
		{
			get { return Bestankar != 0; }
		}

		public virtual bool SanadTypeAvailable
		{
			get { return SanadType != null; }
		}

		public virtual bool RadifTypeAvailable
		{
			get { return RadifType != null; }
		}

		public virtual bool MandehTajamoeiAvailable
		{
			get { return MandehTajamoei != 0; }
		}

		public virtual bool TozihatAvailable
		{
			get { return Tozihat != null; }
		}

		public virtual bool ShomarehMadrakAvailable
		{
			get { return ShomarehMadrak != null; }
		}

		public virtual bool AkharinVazeyatChekAvailable
		{
			get { return AkharinVazeyatChek != null; }
		}

		public virtual bool TarikhChekAvailable
		{
			get { return TarikhChek != null; }
		}

		public virtual bool TozihatSanadAvailable
		{
			get { return TozihatSanad != null; }
		}

		#region constructure

		/// <summary>
		/// Both dates start from DefaultDate when it has a value and stay null otherwise.
		/// </summary>
		public TarazMaliTarafHesab() : base()
		{
            if (DefaultDate != null)
            {
				Tarikh = DefaultDate;
				TarikhChek = DefaultDate;
            }
		}

		#endregion
		
		/// <summary>
		/// Identity is the generated ID as text, so every unsaved row shares the identifier "0".
		/// </summary>
		public override string Identifier
		{
			get { return ID.ToString(); }
		}
	}
}
