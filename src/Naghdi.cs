/*
 * Subclass of `RadifSanadDaryaftPardakht` registered as entity `Naghdi`, adding no members of its
 * own.
 */
using Mercury.Framework;

namespace Forooshgah
{
    #region Entity Naghdi
    [EntityInfo(Name="Naghdi")]
    public class Naghdi : RadifSanadDaryaftPardakht
    {
        public Naghdi()
        	: base()
        {
        }
    }
    #endregion Entity Naghdi
}
