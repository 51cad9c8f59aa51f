/*
 * Holds one integer setting, ShobehJari, and raises a change notification with the old and new
 * value on each assignment.
 */
namespace Forooshgah
{
	using System;
	using Mercury.Framework;
	using Forooshgah;
	
	[EntityInfo(
		Name="ShobehUserSettings"
		, HasKey=false)]
	public partial class ShobehUserSettings : Parameters
	{
		[EntityPropertyInfo(Name="ShobehJari")]
		public virtual Int32 ShobehJari
		{
			get
			{
				return this._ShobehJari;
			}
		
			set
			{
				var oldValue = this._ShobehJari;
				this._ShobehJari = value;
			    this.OnPropertyChanged("ShobehJari", oldValue, value);
			}
		}
		private Int32 _ShobehJari;
		
		
		public virtual bool ShobehJariAvailable {
			// Zero, the int default, counts as unavailable.
			get { return this.ShobehJari != default(int); }
		}
	}
	
}
