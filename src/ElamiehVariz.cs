/*
 * Adds nothing to RadifSanadDaryaftPardakht; it only gives the inherited row its own entity name,
 * ElamiehVariz, through EntityInfo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ElamiehVariz")]
    public class ElamiehVariz : RadifSanadDaryaftPardakht
    {
    	
    	#region Entity Properties
    	
        		
        #endregion Entity Properties
        
        #region Constructors
    	
        #endregion Constructors
    }
}
