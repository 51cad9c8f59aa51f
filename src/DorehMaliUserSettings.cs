/*
 * Stores a single integer setting, DorehMaliJari, as a Parameters entity with no key. Its setter
 * records the value and raises OnPropertyChanged with the old and new values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="DorehMaliUserSettings", HasKey=false)]
    public class DorehMaliUserSettings : Parameters
    {
    	
    	private int _DorehMaliJari;
    	    	
    	#region Entity Properties
    	
        [EntityPropertyInfo(Name = "DorehMaliJari")]
        public virtual int DorehMaliJari
        {
            get
            {
                return _DorehMaliJari;
            }
            set
            {
                var oldValue = _DorehMaliJari;
                _DorehMaliJari = value;
                OnPropertyChanged("DorehMaliJari", oldValue, value);
            }
        }
        
        		
        #endregion Entity Properties
        
        public virtual bool DorehMaliJariAvailable
        {
            get
            {
                // Zero counts as no current value, so this stays false until a non-zero number is
                // stored.
                return DorehMaliJari != 0;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
    }
}
