/*
 * Extends RadifSanadKharid with a recalculation of Takhfif from a percentage, a typed FactorKharid
 * accessor and an extra ControlHadeAksrMojoodi call during validation.
 */
namespace Forooshgah
{
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="RadifFactorKharid")]
    public class RadifFactorKharid : RadifSanadKharid
    {
        protected override void CalculatePropertiesPartial(string changedPropertyName)
        {
            if(DisableCalculateProperties) return;
            base.CalculatePropertiesPartial(changedPropertyName);
            // Base calculations still run when MercuryContext.Persistence is false; only the
            // Takhfif update below is skipped.
            if(!MercuryContext.Persistence)return;
            if((changedPropertyName == "Kala" || changedPropertyName == "Sanad" || changedPropertyName == "BahayeVahed" ||
                changedPropertyName == "Meghdar" || changedPropertyName == "NoeForoosh" || changedPropertyName == "TakhfifDarsadi") || changedPropertyName == "NoeTakhfif")
            {
                // A zero TakhfifDarsadi leaves Takhfif untouched. Otherwise 10 × 3 × 2500 / 100
                // gives 750, and Math.Round on a decimal rounds halves to even, so 12.5 becomes
                // 12.
                if(TakhfifDarsadi != default(decimal))
                    this.Takhfif = Math.Round(TakhfifDarsadi*Meghdar*BahayeVahed/100);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual FactorKharid FactorKharid
        {
            // Casts the base Sanad: a Sanad of another type throws InvalidCastException, and null
            // returns null.
            get{ return (FactorKharid)base.Sanad;}
        }


        /// <summary>
        /// 
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            if(Kala != null)
            ControlHadeAksrMojoodi();
        }
    }
}
