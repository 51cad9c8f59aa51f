using Mercury.Framework;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;



namespace Forooshgah
{
	/// <summary>
	/// Shop-wide switches with no key of their own; other validations read them through
	/// ForooshgahContext.ValidationSettings.
	/// </summary>
	[EntityInfo(Name = "ValidationSettings", HasKey = false)]
	public class ValidationSettings : Parameters
	{

		/// <summary>
		/// Setter should use _ControlGheymatForooshBaGheymatKharid.
		/// </summary>
		[EntityPropertyInfo(Name = "ControlGheymatForooshBaGheymatKharid")]
        [DefaultValue(1)]
		public virtual int ControlGheymatForooshBaGheymatKharid
		{
			get 
			{
				return _ControlGheymatForooshBaGheymatKharid;
			}
			set 
			{
				object __old = _ControlGheymatForooshBaGheymatKharid;
				_ControlGheymatForooshBaGheymatKharid = value;
				OnPropertyChanged("ControlGheymatForooshBaGheymatKharid", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ControlMojoodi.
		/// </summary>
		[EntityPropertyInfo(Name = "ControlMojoodi")]
        [DefaultValue(1)]
		public virtual int ControlMojoodi
		{
			get 
			{
				return _ControlMojoodi;
			}
			set 
			{
				object __old = _ControlMojoodi;
				_ControlMojoodi = value;
				OnPropertyChanged("ControlMojoodi", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ContorlHadeAghalHadeAksarMojoodi.
		/// </summary>
		[EntityPropertyInfo(Name = "ContorlHadeAghalHadeAksarMojoodi")]
		public virtual int ContorlHadeAghalHadeAksarMojoodi
		{
			get 
			{
				return _ContorlHadeAghalHadeAksarMojoodi;
			}
			set 
			{
				object __old = _ContorlHadeAghalHadeAksarMojoodi;
				_ContorlHadeAghalHadeAksarMojoodi = value;
				OnPropertyChanged("ContorlHadeAghalHadeAksarMojoodi", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ControlBarcodeTekrari.
		/// </summary>
		[EntityPropertyInfo(Name = "ControlBarcodeTekrari")]
        [DefaultValue(false)]
		public virtual bool? ControlBarcodeTekrari
		{
			get 
			{
				return _ControlBarcodeTekrari;
			}
			set 
			{
				object __old = _ControlBarcodeTekrari;
				_ControlBarcodeTekrari = value;
				OnPropertyChanged("ControlBarcodeTekrari", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _CodeMeliEjbari.
		/// </summary>
		[EntityPropertyInfo(Name = "CodeMeliEjbari")]
        [DefaultValue(false)]
		public virtual bool? CodeMeliEjbari
		{
			get 
			{
				return _CodeMeliEjbari;
			}
			set 
			{
				object __old = _CodeMeliEjbari;
				_CodeMeliEjbari = value;
				OnPropertyChanged("CodeMeliEjbari", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _ControlTelephoneHamrahTekrari.
		/// </summary>
		[EntityPropertyInfo(Name = "ControlTelephoneHamrahTekrari")]
        [DefaultValue(false)]
		public virtual bool? ControlTelephoneHamrahTekrari
		{
			get 
			{
				return _ControlTelephoneHamrahTekrari;
			}
			set 
			{
				object __old = _ControlTelephoneHamrahTekrari;
				_ControlTelephoneHamrahTekrari = value;
				OnPropertyChanged("ControlTelephoneHamrahTekrari", __old, value);
			}
		}

		/// <summary>
		/// These initializers match the DefaultValue attributes, giving price and stock control 1
		/// and the duplicate and national code checks false.
		/// </summary>
		private int _ControlGheymatForooshBaGheymatKharid = 1;
		private int _ControlMojoodi = 1;
		private int _ContorlHadeAghalHadeAksarMojoodi;
		private bool? _ControlBarcodeTekrari = false;
		private bool? _CodeMeliEjbari = false;
		private bool? _ControlTelephoneHamrahTekrari = false;

		/// <summary>
		/// For the int switches, Available means non-zero, so switching one off to 0 also makes it
		/// read as not available.
		/// </summary>
		public virtual bool ControlGheymatForooshBaGheymatKharidAvailable
		{
			get { return ControlGheymatForooshBaGheymatKharid != 0; }
		}

		public virtual bool ControlMojoodiAvailable
		{
			get { return ControlMojoodi != 0; }
		}

		public virtual bool ContorlHadeAghalHadeAksarMojoodiAvailable
		{
			get { return ContorlHadeAghalHadeAksarMojoodi != 0; }
		}

		/// <summary>
		/// For the nullable switches, Available only tests for null, so false still counts as
		/// available.
		/// </summary>
		public virtual bool ControlBarcodeTekrariAvailable
		{
			get { return ControlBarcodeTekrari != null; }
		}

		public virtual bool CodeMeliEjbariAvailable
		{
			get { return CodeMeliEjbari != null; }
		}

		public virtual bool ControlTelephoneHamrahTekrariAvailable
		{
			get { return ControlTelephoneHamrahTekrari != null; }
		}

		#region constructure

		public ValidationSettings() : base()
		{
		}

		#endregion
	}
}
