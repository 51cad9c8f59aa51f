/*
 * Holds five nullable yes/no settings on a Parameters entity. Each property reads and writes a
 * private field declared at the end of the class. Each setter passes the old and new values to
 * OnPropertyChanged, and each ...Available property checks HasValue. The fields start at false,
 * matching the DefaultValue(false) attributes.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
using Mercury.Framework.Expressions;
using Commons.Reactive;

namespace Forooshgah
{
	/// <summary>
	/// HasKey=false is set here, and the class declares no ID property of its own.
	/// </summary>
	[EntityInfo(Name="OmoomiSettings",HasKey=false)]
	public class OmoomiSettings : Parameters
	{
		[EntityPropertyInfo(Name="TabdilRialBeToman")]
		[DefaultValue(false)]
		public virtual bool? TabdilRialBeToman {
			get {
				return this._TabdilRialBeToman;
			}
			set {
				var oldValue = this._TabdilRialBeToman;
				this._TabdilRialBeToman = value;
				this.OnPropertyChanged("TabdilRialBeToman", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name="SooratHesabElectronicDaraei")]
		[DefaultValue(false)]
		public virtual bool? SooratHesabElectronicDaraei {
			get {
				return this._SooratHesabElectronicDaraei;
			}
			set {
				var oldValue = this._SooratHesabElectronicDaraei;
				this._SooratHesabElectronicDaraei = value;
				this.OnPropertyChanged("SooratHesabElectronicDaraei", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name="BastanSandooghGhablAzBastanDorehMali")]
		[DefaultValue(false)]
		public virtual bool? BastanSandooghGhablAzBastanDorehMali {
			get {
				return this._BastanSandooghGhablAzBastanDorehMali;
			}
			set {
				var oldValue = this._BastanSandooghGhablAzBastanDorehMali;
				this._BastanSandooghGhablAzBastanDorehMali = value;
				this.OnPropertyChanged("BastanSandooghGhablAzBastanDorehMali", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name="SanadMaliAutomatic")]
		[DefaultValue(false)]
		public virtual bool? SanadMaliAutomatic {
			get {
				return this._SanadMaliAutomatic;
			}
			set {
				var oldValue = this._SanadMaliAutomatic;
				this._SanadMaliAutomatic = value;
				this.OnPropertyChanged("SanadMaliAutomatic", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name="SodoorAvvalDorehAvailable")]
		[DefaultValue(false)]
		public virtual bool? SodoorAvvalDorehAvailable {
			get {
				return this._SodoorAvvalDorehAvailable;
			}
			set {
				var oldValue = this._SodoorAvvalDorehAvailable;
				this._SodoorAvvalDorehAvailable = value;
				this.OnPropertyChanged("SodoorAvvalDorehAvailable", oldValue, value);
			}
		}
		
		/// <summary>
		/// Every field starts at false rather than null, so each of these flags is true from
		/// construction. It turns false only when null is assigned.
		/// </summary>
		public virtual bool TabdilRialBeTomanAvailable
		{
			get {
				return this.TabdilRialBeToman.HasValue;
			}
		}
		
		public virtual bool SooratHesabElectronicDaraeiAvailable
		{
			get {
				return this.SooratHesabElectronicDaraei.HasValue;
			}
		}
		
		public virtual bool BastanSandooghGhablAzBastanDorehMaliAvailable
		{
			get {
				return this.BastanSandooghGhablAzBastanDorehMali.HasValue;
			}
		}
		
		public virtual bool SanadMaliAutomaticAvailable
		{
			get {
				return this.SanadMaliAutomatic.HasValue;
			}
		}
		
		/// <summary>
		/// Checks the setting named SodoorAvvalDorehAvailable, hence the doubled suffix. It reports
		/// whether that setting holds a value, not the setting itself.
		/// </summary>
		public virtual bool SodoorAvvalDorehAvailableAvailable
		{
			get {
				return this.SodoorAvvalDorehAvailable.HasValue;
			}
		}

		/// <summary>
		/// Field initializers run before the Parameters constructor, so these false values are
		/// already in place during base construction. Setting them this way raises no
		/// OnPropertyChanged.
		/// </summary>
		private bool? _TabdilRialBeToman = false;

		private bool? _SooratHesabElectronicDaraei = false;

		private bool? _BastanSandooghGhablAzBastanDorehMali = false;

		private bool? _SanadMaliAutomatic = false;

		private bool? _SodoorAvvalDorehAvailable = false;
	}
}
