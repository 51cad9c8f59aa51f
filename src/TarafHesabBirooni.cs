using Mercury.Framework;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;



namespace Forooshgah
{
	/// <summary>
	/// An outside trading party, extending TarafHesab with activity kind, default discount,
	/// purchase limits, credit and tax settings, all raised through OnPropertyChanged with the
	/// previous value.
	/// </summary>
	[EntityInfo(Name = "TarafHesabBirooni")]
	public class TarafHesabBirooni : TarafHesab
	{

		/// <summary>
		/// Setter should use _NoeFaaliyat.
		/// </summary>
		[EntityPropertyInfo(Name = "NoeFaaliyat")]
		[Required]
        [DefaultValue(global::Forooshgah.NoeFaaliyat.Moshtari)]
		public virtual global::Forooshgah.NoeFaaliyat? NoeFaaliyat
		{
			get 
			{
				return _NoeFaaliyat;
			}
			set 
			{
				// The old value is captured before assignment so the change notification can carry
				// both old and new.
				object __old = _NoeFaaliyat;
				_NoeFaaliyat = value;
				// Validation runs after the field is set, so it checks the incoming value rather
				// than the previous one.
				Validate_Enum("NoeFaaliyat", NoeFaaliyat);
				OnPropertyChanged("NoeFaaliyat", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _DarsadTakhfifPishfrz.
		/// </summary>
		[EntityPropertyInfo(Name = "DarsadTakhfifPishfrz")]
		public virtual double DarsadTakhfifPishfrz
		{
			get 
			{
				return _DarsadTakhfifPishfrz;
			}
			set 
			{
				object __old = _DarsadTakhfifPishfrz;
				_DarsadTakhfifPishfrz = value;
				OnPropertyChanged("DarsadTakhfifPishfrz", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _MizanHadeaghalKharid.
		/// </summary>
		[EntityPropertyInfo(Name = "MizanHadeaghalKharid")]
		public virtual int MizanHadeaghalKharid
		{
			get 
			{
				return _MizanHadeaghalKharid;
			}
			set 
			{
				object __old = _MizanHadeaghalKharid;
				_MizanHadeaghalKharid = value;
				OnPropertyChanged("MizanHadeaghalKharid", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _MizanHadeaksarKharid.
		/// </summary>
		[EntityPropertyInfo(Name = "MizanHadeaksarKharid")]
		public virtual int MizanHadeaksarKharid
		{
			get 
			{
				return _MizanHadeaksarKharid;
			}
			set 
			{
				object __old = _MizanHadeaksarKharid;
				_MizanHadeaksarKharid = value;
				OnPropertyChanged("MizanHadeaksarKharid", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _MizanEtebar.
		/// </summary>
		[EntityPropertyInfo(Name = "MizanEtebar")]
		public virtual int MizanEtebar
		{
			get 
			{
				return _MizanEtebar;
			}
			set 
			{
				object __old = _MizanEtebar;
				_MizanEtebar = value;
				OnPropertyChanged("MizanEtebar", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Taraz.
		/// </summary>
		[EntityPropertyInfo(Name = "Taraz")]
		public virtual int Taraz
		{
			get 
			{
				return _Taraz;
			}
			set 
			{
				object __old = _Taraz;
				_Taraz = value;
				OnPropertyChanged("Taraz", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _NoeMaliat.
		/// </summary>
		[EntityPropertyInfo(Name = "NoeMaliat")]
		public virtual global::Forooshgah.NoeMaliatTarafHesab? NoeMaliat
		{
			get 
			{
				return _NoeMaliat;
			}
			set 
			{
				object __old = _NoeMaliat;
				_NoeMaliat = value;
				OnPropertyChanged("NoeMaliat", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ControlEtebar.
		/// </summary>
		[EntityPropertyInfo(Name = "ControlEtebar")]
		public virtual bool? ControlEtebar
		{
			get 
			{
				return _ControlEtebar;
			}
			set 
			{
				object __old = _ControlEtebar;
				_ControlEtebar = value;
				OnPropertyChanged("ControlEtebar", __old, value);
			}
		}

		/// <summary>
		/// Starts as Moshtari to match the DefaultValue attribute, so a new party passes the
		/// Required enum check without being set.
		/// </summary>
		private global::Forooshgah.NoeFaaliyat? _NoeFaaliyat = global::Forooshgah.NoeFaaliyat.Moshtari;
		private double _DarsadTakhfifPishfrz;
		private int _MizanHadeaghalKharid;
		private int _MizanHadeaksarKharid;
		private int _MizanEtebar;
		private int _Taraz;
		private global::Forooshgah.NoeMaliatTarafHesab? _NoeMaliat;
		private bool? _ControlEtebar;


		/// <summary>
		/// Zero and null both count as not set in these flags, so a stored 0 discount, limit or
		/// credit reads the same as an absent value.
		/// </summary>
		public virtual bool NoeFaaliyatAvailable
		{
			get { return NoeFaaliyat != null; }
		}

		public virtual bool DarsadTakhfifPishfrzAvailable
		{
			get { return DarsadTakhfifPishfrz != 0; }
		}

		public virtual bool MizanHadeaghalKharidAvailable
		{
			get { return MizanHadeaghalKharid != 0; }
		}

		public virtual bool MizanHadeaksarKharidAvailable
		{
			get { return MizanHadeaksarKharid != 0; }
		}

		public virtual bool MizanEtebarAvailable
		{
			get { return MizanEtebar != 0; }
		}

		public virtual bool TarazAvailable
		{
			get { return Taraz != 0; }
		}

		public virtual bool NoeMaliatAvailable
		{
			get { return NoeMaliat != null; }
		}

		public virtual bool ControlEtebarAvailable
		{
			get { return ControlEtebar != null; }
		}

		#region constructure

		public TarafHesabBirooni() : base()
		{
		}

		#endregion

		public override void Validate()
		{
			// The enum is checked here as well as in the setter, because a value loaded without
			// the setter would otherwise go unchecked.
			Validate_Enum("NoeFaaliyat", NoeFaaliyat);
			base.Validate();
		}

		public override void CustomValidate()
		{
			// Base rules run first so that the Nam and TelephoneHamrah errors set below overwrite
			// whatever the base set for the same keys.
			base.CustomValidate();
			SetPropertyError("Nam", string.IsNullOrEmpty(Nam) ? "Required" : null);
			// Only an explicit true turns the duplicate check on; false and null both clear the
			// error.
			if (ForooshgahContext.ValidationSettings.ControlTelephoneHamrahTekrari == true)
				SetPropertyError("TelephoneHamrah", ForooshgahContext.TarafHesabBirooni.Count(tarafHesab => tarafHesab.TelephoneHamrah == TelephoneHamrah && (ID == 0 || tarafHesab.ID != ID) && tarafHesab.TelephoneHamrah != null && tarafHesab.TelephoneHamrah != "") != 0 ? "تلفن همراه نمی تواند تکراری باشد." : null);
			else
				SetPropertyError("TelephoneHamrah", null);
		}
	}
}
