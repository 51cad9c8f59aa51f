/*
 * Entity for another kind of TarafHesabBirooni that adds registration and contact fields; each
 * setter stores the value and raises a change notification with old and new values. NoeMalekiyat
 * starts as Sherkat through its field initializer, matching its DefaultValue attribute, and the
 * constructor seeds TarikhSabt from EntityObject.DefaultDate. CustomValidate adds format rules for
 * ShomarehEghtesadi, ShenasehMelli, ShomarehSabt and the inherited Telephone, TelephoneHamrah and
 * CodePosti. It calls SetPropertyError only when a check fails.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Mercury.Operational;
using Commons.Foundation;
using Mercury.Framework;
using Mercury.Json;
using Commons.Reactive;
using Forooshgah;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "ShakhsHoghooghi")]
	public class ShakhsHoghooghi : TarafHesabBirooni
	{
		
		private string _ShomarehEghtesadi;
		private string _NamModirAamel;
		/// <summary>
		/// The two direct-phone fields are int rather than string, so the string checks below do
		/// not cover them, and their Available flags treat zero as absent.
		/// </summary>
		private int _TelephoneMostaghimModirAamel;
		private string _NamTarafTamas;
		private int _TelephoneMostaghimTarafTamas;
		private string _ShomarehSabt;
		private string _ShenasehMelli;
		private DateTime? _TarikhSabt;
		/// <summary>
		/// Set straight on the field, so this default raises no change notification.
		/// </summary>
		private NoeMalekiyat? _NoeMalekiyat = Forooshgah.NoeMalekiyat.Sherkat;
		
		[EntityPropertyInfo(Name = "ShomarehEghtesadi")]
		public virtual string ShomarehEghtesadi
		{
			get { return _ShomarehEghtesadi; }
			set
			{
				var oldValue = _ShomarehEghtesadi;
				_ShomarehEghtesadi = value;
				OnPropertyChanged("ShomarehEghtesadi", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "NamModirAamel")]
		public virtual string NamModirAamel
		{
			get { return _NamModirAamel; }
			set
			{
				var oldValue = _NamModirAamel;
				_NamModirAamel = value;
				OnPropertyChanged("NamModirAamel", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "TelephoneMostaghimModirAamel")]
		public virtual int TelephoneMostaghimModirAamel
		{
			get { return _TelephoneMostaghimModirAamel; }
			set
			{
				var oldValue = _TelephoneMostaghimModirAamel;
				_TelephoneMostaghimModirAamel = value;
				OnPropertyChanged("TelephoneMostaghimModirAamel", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "NamTarafTamas")]
		public virtual string NamTarafTamas
		{
			get { return _NamTarafTamas; }
			set
			{
				var oldValue = _NamTarafTamas;
				_NamTarafTamas = value;
				OnPropertyChanged("NamTarafTamas", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "TelephoneMostaghimTarafTamas")]
		public virtual int TelephoneMostaghimTarafTamas
		{
			get { return _TelephoneMostaghimTarafTamas; }
			set
			{
				var oldValue = _TelephoneMostaghimTarafTamas;
				_TelephoneMostaghimTarafTamas = value;
				OnPropertyChanged("TelephoneMostaghimTarafTamas", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "NoeMalekiyat")]
		[DefaultValue(Forooshgah.NoeMalekiyat.Sherkat)]
		public virtual NoeMalekiyat? NoeMalekiyat
		{
			get { return _NoeMalekiyat; }
			set
			{
				var oldValue = _NoeMalekiyat;
				_NoeMalekiyat = value;
				OnPropertyChanged("NoeMalekiyat", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "ShomarehSabt")]
		public virtual string ShomarehSabt
		{
			get { return _ShomarehSabt; }
			set
			{
				var oldValue = _ShomarehSabt;
				_ShomarehSabt = value;
				OnPropertyChanged("ShomarehSabt", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "ShenasehMelli")]
		public virtual string ShenasehMelli
		{
			get { return _ShenasehMelli; }
			set
			{
				var oldValue = _ShenasehMelli;
				_ShenasehMelli = value;
				OnPropertyChanged("ShenasehMelli", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "TarikhSabt")]
		public virtual DateTime? TarikhSabt
		{
			get { return _TarikhSabt; }
			set
			{
				var oldValue = _TarikhSabt;
				_TarikhSabt = value;
				OnPropertyChanged("TarikhSabt", oldValue, value);
			}
		}
		
		public virtual bool ShomarehEghtesadiAvailable { get { return ShomarehEghtesadi != null; } }
			
		public virtual bool NamModirAamelAvailable { get { return NamModirAamel != null; } }
			
		/// <summary>
		/// Zero counts as absent, so a stored 0 reports false; the same holds for
		/// TelephoneMostaghimTarafTamasAvailable.
		/// </summary>
		public virtual bool TelephoneMostaghimModirAamelAvailable { get { return TelephoneMostaghimModirAamel != 0; } }
			
		public virtual bool NamTarafTamasAvailable { get { return NamTarafTamas != null; } }
			
		public virtual bool TelephoneMostaghimTarafTamasAvailable { get { return TelephoneMostaghimTarafTamas != 0; } }
			
		/// <summary>
		/// Null means absent; the Sherkat default makes this true for a new instance until it is
		/// cleared.
		/// </summary>
		public virtual bool NoeMalekiyatAvailable { get { return this.NoeMalekiyat != null; } }
			
		public virtual bool ShomarehSabtAvailable { get { return ShomarehSabt != null; } }
			
		public virtual bool ShenasehMelliAvailable { get { return ShenasehMelli != null; } }
			
		public virtual bool TarikhSabtAvailable { get { return TarikhSabt != null; } }
			
		public ShakhsHoghooghi()
		{
			if (EntityObject.DefaultDate != null)
			{
				// Runs through the setter, so a change notification for TarikhSabt is raised
				// during construction.
				this.TarikhSabt = EntityObject.DefaultDate;
			}
		}
		
		public override void CustomValidate()
		{
			// Base rules run first; every check below is skipped when its value is null.
			base.CustomValidate();
			
			if (this.ShomarehEghtesadi != null && !this.ShomarehEghtesadi.All(char.IsDigit)) SetPropertyError("ShomarehEghtesadi", "باید عدد باشد");
			// Accepts exactly 12 or 16 characters: a 14-character value fails, a 12-character one
			// passes.
			if (this.ShomarehEghtesadi != null && this.ShomarehEghtesadi.Length != 12 && this.ShomarehEghtesadi.Length != 16) SetPropertyError("ShomarehEghtesadi", "باید ١٢ یا ١٦ رقمی باشد");
			// Checked independently of the digit and length rules, so "5000" is all digits yet
			// fails both this prefix rule and the length rule; an empty string also fails both.
			if (this.ShomarehEghtesadi != null && !this.ShomarehEghtesadi.StartsWith("4")) SetPropertyError("ShomarehEghtesadi", "باید با عدد 4 شروع شود");
			if (this.ShenasehMelli != null && !this.ShenasehMelli.All(char.IsDigit)) SetPropertyError("ShenasehMelli", "باید عدد باشد");
			// At most 11 characters, with no minimum, so an empty string passes.
			if (this.ShenasehMelli != null && this.ShenasehMelli.Length > 11) SetPropertyError("ShenasehMelli", "نمی تواند بیش از 11 رقم باشد");
			if (this.ShomarehSabt != null && !this.ShomarehSabt.All(char.IsDigit)) SetPropertyError("ShomarehSabt", "باید عدد باشد");
			// At most 6 characters: "1234567" fails while "123" passes.
			if (this.ShomarehSabt != null && this.ShomarehSabt.Length > 6) SetPropertyError("ShomarehSabt", "نمی تواند بیش از 6 رقم باشد");
			if (this.Telephone != null && !this.Telephone.All(char.IsDigit)) SetPropertyError("Telephone", "باید عدد باشد");
			// The Telephone limit here is 8 characters, tighter than the 11 allowed for
			// TelephoneHamrah below.
			if (this.Telephone != null && this.Telephone.Length > 8) SetPropertyError("Telephone", "نمی تواند بیش از 8 رقم باشد");
			if (this.TelephoneHamrah != null && !this.TelephoneHamrah.All(char.IsDigit)) SetPropertyError("TelephoneHamrah", "باید عدد باشد");
			if (this.TelephoneHamrah != null && this.TelephoneHamrah.Length > 11) SetPropertyError("TelephoneHamrah", "نمی تواند بیش از 11 رقم باشد");
			if (this.CodePosti != null && !this.CodePosti.All(char.IsDigit)) SetPropertyError("CodePosti", "باید عدد باشد");
			// Exactly 10 characters when present, so an empty string passes the digit check but
			// fails here.
			if (this.CodePosti != null && this.CodePosti.Length != 10) SetPropertyError("CodePosti", "باید 10 رقم باشد");
		}
	}
}
