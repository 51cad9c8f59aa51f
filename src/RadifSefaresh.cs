/*
 * A RadifSanadForoosh subtype that exposes its Sanad as a Sefaresh and adds a limit check from
 * ForooshgahContext.TakhfifUserSettings to validation. Validate runs the base checks first, then,
 * only when ControlMaxTakhfif is true, compares the row against MaxTakhfif.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "RadifSefaresh")]
	public class RadifSefaresh : RadifSanadForoosh
	{
        #region Other Methods

        public virtual Sefaresh Sefaresh
		{
			get { return (Sefaresh)Sanad; }
		}
        #endregion

        #region Validate / IsValid

        public override void Validate()
        {
            base.Validate();
            if (ForooshgahContext.TakhfifUserSettings.ControlMaxTakhfif == true)
            {
                if (this.NoeTakhfif == Forooshgah.NoeTakhfif.Darsadi)
                {
                    // For Darsadi rows, TakhfifDarsadi is compared directly with MaxTakhfif;
                    // passing null clears an earlier error once the value is back within the
                    // limit.
                    if (this.TakhfifDarsadi > (decimal)ForooshgahContext.TakhfifUserSettings.MaxTakhfif)
                        SetPropertyError("TakhfifDarsadi", () => this.TakhfifDarsadi > (decimal)ForooshgahContext.TakhfifUserSettings.MaxTakhfif, "مقدار تخفیف برای این کاربر مجاز نیست");
                    else
                        SetPropertyError("TakhfifDarsadi", null);
                }
                else
                {
                    // For other rows, MaxTakhfif is read as a percentage of the line total:
                    // MaxTakhfif 10, Meghdar 3 and BahayeVahed 200 give 10 * 600 / 100 = 60, so a
                    // Takhfif of 61 sets the error.
                    decimal maxTakhfif = (decimal)ForooshgahContext.TakhfifUserSettings.MaxTakhfif * (this.Meghdar * this.BahayeVahed) / 100;
                    if (this.Takhfif > maxTakhfif)
                        SetPropertyError("Takhfif", () => this.Takhfif > maxTakhfif, "مقدار تخفیف برای این کاربر مجاز نیست");
                    else
                        SetPropertyError("Takhfif", null);
                }
            }
        }

        #endregion

	}
}
