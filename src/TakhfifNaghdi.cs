/*
 * Registers the entity name TakhfifNaghdi for a subclass that adds no members.
 */
using Mercury.Framework;

namespace Forooshgah
{
    #region class TakhfifNaghdi
    [EntityInfo(Name = "TakhfifNaghdi")]
    public class TakhfifNaghdi : RadifSanadDaryaftPardakht
    {
    }
    #endregion
}
