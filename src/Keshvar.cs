using Mercury.Framework;

namespace Forooshgah
{
    /// <summary>
    /// Adds no members; all fields and behaviour come from MahalJoghrafiaei.
    /// </summary>
    [EntityInfo(Name = "Keshvar")]
    public class Keshvar : MahalJoghrafiaei
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public Keshvar()
            : base()
        {
        }

        #endregion
    }//end of Keshvar
}//end of Forooshgah
