using Mercury.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;



namespace Forooshgah
{
	/// <summary>
	/// A goods unit whose Code and Onvan must each be unique among the stored units.
	/// </summary>
	[EntityInfo(Name = "VahedKala", System = "LayerC")]
	public class VahedKala : EntityObject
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
		/// Setter should use _Code.
		/// </summary>
		[EntityPropertyInfo(Name = "Code")]
		[Required]
		public virtual int Code
		{
			get 
			{
				return _Code;
			}
			set 
			{
				object __old = _Code;
				_Code = value;
				Validate_Integer("Code", Code);
				OnPropertyChanged("Code", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _Onvan.
		/// </summary>
		[EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
		[Required]
		public virtual string Onvan
		{
			get 
			{
				return _Onvan;
			}
			set 
			{
				object __old = _Onvan;
				_Onvan = value;
				Validate_String("Onvan", Onvan);
				OnPropertyChanged("Onvan", __old, value);
				// The title is copied to the sister entity so that both objects show the same
				// Onvan.
				if (SisterEntity != null)
					VahedKalaSisterEntity.Onvan = value;
			}
		}

		/// <summary>
		/// Setter should use _CodeDaraei.
		/// </summary>
		[EntityPropertyInfo(Name = "CodeDaraei")]
		public virtual int CodeDaraei
		{
			get 
			{
				return _CodeDaraei;
			}
			set 
			{
				object __old = _CodeDaraei;
				_CodeDaraei = value;
				OnPropertyChanged("CodeDaraei", __old, value);
			}
		}

		private int _ID;
		private int _Code;
		private string _Onvan;
		private int _CodeDaraei;

		public virtual bool CodeAvailable
		{
			get { return Code != 0; }
		}

		public virtual bool OnvanAvailable
		{
			get { return Onvan != null; }
		}

		public virtual bool CodeDaraeiAvailable
		{
			get { return CodeDaraei != 0; }
		}

		#region constructure

		public VahedKala() : base()
		{
		}

		#endregion
		
		public override string Title
		{
			get { return Onvan; }
		}

		public virtual VahedKala VahedKalaSisterEntity 
		{
			get 
			{
				return (VahedKala)SisterEntity;
			}
			set 
			{
				SisterEntity = value;
			}
		}

		public override string Identifier
		{
			get { return ID.ToString(); }
		}

        public override void Validate()
        {
            Validate_Integer("Code", Code);
            Validate_String("Onvan", Onvan);
			base.Validate();
        }

        public override void CustomValidate()
        {
			base.CustomValidate();
			// An unsaved unit (ID 0) is compared with every stored unit; a saved one is compared
			// with every unit except itself.
			SetPropertyError("Code", ForooshgahContext.VahedKala.Count(vahed => vahed.Code == Code && (ID == 0 || vahed.ID != ID)) != 0 ? "کد نمی تواند تکراری باشد" : null);
			// The duplicate title check is skipped while Onvan already holds a required error in
			// either language, so that error is not replaced.
			if (propertyErrors.Count(pair => pair.Key == "Onvan" && (pair.Value == "Required" || pair.Value == "اجباری است")) == 0)
				SetPropertyError("Onvan", ForooshgahContext.VahedKala.Count(vahed => vahed.Onvan == Onvan && (ID == 0 || vahed.ID != ID)) != 0 ? "عنوان نمی تواند تکراری باشد" : null);
		}
	}
}
