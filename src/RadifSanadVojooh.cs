/*
 * A RadifSanad subtype whose SanadVojooh property casts the inherited Sanad, throwing
 * InvalidCastException when it holds another non-null type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "RadifSanadVojooh")]
	public class RadifSanadVojooh : RadifSanad
	{
        #region Other Methods

        public virtual SanadVojooh SanadVojooh
		{
			get { return (SanadVojooh)Sanad; }
		}
        #endregion

	}
}
