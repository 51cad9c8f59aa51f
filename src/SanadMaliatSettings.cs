/*
 * A Parameters subtype declared with HasKey = false, so it carries no ID property; it holds one
 * decimal, MablaghHadenesabMoamelat, whose setter reports the old and new value, and whose
 * Available flag is false at 0.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "SanadMaliatSettings", HasKey = false)]
	public class SanadMaliatSettings : Parameters
	{
        #region Properties

		private decimal _MablaghHadenesabMoamelat;
		[EntityPropertyInfo(Name = "MablaghHadenesabMoamelat")]
		public virtual decimal MablaghHadenesabMoamelat
		{
			get { return _MablaghHadenesabMoamelat; }
			set { object oldValue = _MablaghHadenesabMoamelat;
                _MablaghHadenesabMoamelat = value;
                OnPropertyChanged("MablaghHadenesabMoamelat", oldValue, value);
			}
		}

		public virtual bool MablaghHadenesabMoamelatAvailable
		{
			get { return MablaghHadenesabMoamelat != 0; }
		}

        #endregion

	}
}
