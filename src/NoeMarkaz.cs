/*
 * Defines an int-backed enum of two members, each tagged with a Named attribute giving its own
 * name.
 */
#region 
using System.Data.Common;
using System.ComponentModel.DataAnnotations;
using System.Reactive.Linq;
using Commons.Foundation;

#endregion

namespace Forooshgah {
    /// <summary>
    /// No member equals zero, so default(NoeMarkaz) matches neither named value.
    /// </summary>
    public enum NoeMarkaz : int {
        [Named("TarafHesab")]
        TarafHesab = 2,

        [Named("HesabBanki")]
        HesabBanki = 1,

    }
}
