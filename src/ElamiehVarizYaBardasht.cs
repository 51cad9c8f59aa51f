/*
 * A RadifSanadDaryaftPardakht whose only addition is one more validation rule on ShomarehMadrak,
 * applied after the base custom rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ElamiehVarizYaBardasht")]
    public class ElamiehVarizYaBardasht : RadifSanadDaryaftPardakht
    {
    	
    	#region Entity Properties
    	
        		
        #endregion Entity Properties
        
        #region Constructors
    	
        #endregion Constructors
        
        public override void CustomValidate()
        {
        	base.CustomValidate();
        	// ShomarehMadrak is required only when NoeVajh equals ElamiehVarizYaBardasht. Null or
        	// an empty string fails, but a string of spaces passes because only IsNullOrEmpty is
        	// tested.
        	if (NoeVajh == Forooshgah.NoeVajh.ElamiehVarizYaBardasht 
        		&& String.IsNullOrEmpty(ShomarehMadrak))
        	{
        		SetPropertyError("ShomarehMadrak", "شماره سند حواله نمی تواند خالی باشد.");
        	}
        	else
        	{
        		// In every other case, the one-argument overload is called for ShomarehMadrak
        		// instead of the form that takes a message.
        		SetPropertyError("ShomarehMadrak");
        	}
        }
    }
}
