/*
 * Entity for one kind of TarafHesabBirooni that adds fields such as CodeMeli, TarikhTavalod,
 * ShomarehShenasnameh and Jensiyat; each setter raises a change notification with old and new
 * values. CustomValidate extends the base rules with a required NamKhanevadegi, an upper bound on
 * TarikhTavalod and format checks on CodeMeli and on the inherited Telephone, TelephoneHamrah and
 * CodePosti, reporting each result through SetPropertyError. The OnPropertyChanged override
 * re-runs string validation on the inherited Nam and NamKhanevadegi whenever either changes.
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
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "ShakhsHaghighi")]
	public class ShakhsHaghighi : TarafHesabBirooni
	{
		
		private string _CodeMeli;
		private DateTime? _TarikhTavalod;
		private int _ShomarehShenasnameh;
		private string _MahalSodoor;
		private string _NamPedar;
		private string _MahalTavalod;
		private Jensiyat? _Jensiyat;
		
		[EntityPropertyInfo(Name = "CodeMeli")]
		public virtual string CodeMeli
		{
			get { return _CodeMeli; }
			set
			{
				var oldValue = _CodeMeli;
				_CodeMeli = value;
				OnPropertyChanged("CodeMeli", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "TarikhTavalod")]
		public virtual DateTime? TarikhTavalod
		{
			get { return _TarikhTavalod; }
			set
			{
				var oldValue = _TarikhTavalod;
				_TarikhTavalod = value;
				OnPropertyChanged("TarikhTavalod", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "ShomarehShenasnameh")]
		public virtual int ShomarehShenasnameh
		{
			get { return _ShomarehShenasnameh; }
			set
			{
				var oldValue = _ShomarehShenasnameh;
				_ShomarehShenasnameh = value;
				OnPropertyChanged("ShomarehShenasnameh", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "MahalSodoor")]
		public virtual string MahalSodoor
		{
			get { return _MahalSodoor; }
			set
			{
				var oldValue = _MahalSodoor;
				_MahalSodoor = value;
				OnPropertyChanged("MahalSodoor", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "NamPedar")]
		public virtual string NamPedar
		{
			get { return _NamPedar; }
			set
			{
				var oldValue = _NamPedar;
				_NamPedar = value;
				OnPropertyChanged("NamPedar", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "MahalTavalod")]
		public virtual string MahalTavalod
		{
			get { return _MahalTavalod; }
			set
			{
				var oldValue = _MahalTavalod;
				_MahalTavalod = value;
				OnPropertyChanged("MahalTavalod", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "Jensiyat")]
		public virtual Jensiyat? Jensiyat
		{
			get { return _Jensiyat; }
			set
			{
				var oldValue = _Jensiyat;
				_Jensiyat = value;
				OnPropertyChanged("Jensiyat", oldValue, value);
			}
		}
		
		public virtual bool CodeMeliAvailable { get { return CodeMeli != null; } }
			
		public virtual bool TarikhTavalodAvailable { get { return TarikhTavalod != null; } }
			
		/// <summary>
		/// Zero counts as absent, so a stored value of 0 reports false.
		/// </summary>
		public virtual bool ShomarehShenasnamehAvailable { get { return ShomarehShenasnameh != 0; } }
			
		public virtual bool MahalSodoorAvailable { get { return MahalSodoor != null; } }
			
		public virtual bool NamPedarAvailable { get { return NamPedar != null; } }
			
		public virtual bool MahalTavalodAvailable { get { return MahalTavalod != null; } }
			
		/// <summary>
		/// Null means absent for the nullable enum; any set value, including zero, reports true.
		/// </summary>
		public virtual bool JensiyatAvailable { get { return this.Jensiyat != null; } }
			
		public ShakhsHaghighi()
		{
			// Goes through the TarikhTavalod setter, so construction itself raises a change
			// notification for it.
			if (EntityObject.DefaultDate != null)
			{
				this.TarikhTavalod = EntityObject.DefaultDate;
			}
		}
		
		public override void CustomValidate()
		{
			base.CustomValidate();
			
			// Null and empty string both count as missing; a present value clears the error by
			// passing null.
			SetPropertyError("NamKhanevadegi", string.IsNullOrEmpty(this.NamKhanevadegi) ? "Required" : null);
			// A lifted comparison on nullable dates: a null TarikhTavalod compares false and
			// passes, while a date after MercuryContext.CurrentDate gets the message.
			SetPropertyError("TarikhTavalod", this.TarikhTavalod > Mercury.Framework.MercuryContext.CurrentDate ? "تاریخ تولد نمی تواند از تاریخ جاری بزرگتر باشد" : null);
			// The required rule for CodeMeli applies only when the setting is exactly true; false
			// or null skips it.
			if (ForooshgahContext.ValidationSettings.CodeMeliEjbari == true)
				SetPropertyError("CodeMeli", string.IsNullOrEmpty(this.CodeMeli) ? "Required" : null);
			// Checks for the same property run in order, each calling SetPropertyError on failure,
			// so for "12a" both this digit check and the length check below fire.
			if (this.CodeMeli != null && !this.CodeMeli.All(char.IsDigit)) SetPropertyError("CodeMeli", "باید عدد باشد");
			// Empty and "0" are exempt from the length rule; "0123456789" passes with 10
			// characters while "12345" fails.
			if (this.CodeMeli != null && this.CodeMeli != "" && this.CodeMeli != "0" && this.CodeMeli.Length != 10) SetPropertyError("CodeMeli", "باید 10 رقم باشد");
			if (this.Telephone != null && !this.Telephone.All(char.IsDigit)) SetPropertyError("Telephone", "باید عدد باشد");
			// At most 11 characters; a null Telephone skips both of its checks.
			if (this.Telephone != null && this.Telephone.Length > 11) SetPropertyError("Telephone", "نمی تواند بیش از 11 رقم باشد");
			if (this.TelephoneHamrah != null && !this.TelephoneHamrah.All(char.IsDigit)) SetPropertyError("TelephoneHamrah", "باید عدد باشد");
			if (this.TelephoneHamrah != null && this.TelephoneHamrah.Length > 11) SetPropertyError("TelephoneHamrah", "نمی تواند بیش از 11 رقم باشد");
			if (this.CodePosti != null && !this.CodePosti.All(char.IsDigit)) SetPropertyError("CodePosti", "باید عدد باشد");
			// CodePosti must be exactly 10 characters when present, so an empty string passes the
			// digit check above but fails here.
			if (this.CodePosti != null && this.CodePosti.Length != 10) SetPropertyError("CodePosti", "باید 10 رقم باشد");
		}
		
		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			
			// Re-validates as soon as either inherited name field changes, after the base handler
			// has run.
			if (name == "NamKhanevadegi") Validate_String("NamKhanevadegi", this.NamKhanevadegi);
			if (name == "Nam") Validate_String("Nam", this.Nam);
		}
	}
}
