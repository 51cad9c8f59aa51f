/*
 * Keeps two Parameters settings with no key: a three-state TakForooshandeh flag and
 * ForooshandehPishfarzID. Each setter stores its value and then raises OnPropertyChanged with the
 * old and new values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ForooshandehSettings", HasKey=false)]
    public class ForooshandehSettings : Parameters
    {
    	
    	private System.Nullable<bool> _TakForooshandeh;
    	
    	/// <summary>
    	/// ForooshandehPishfarzID is a plain int, not a link. No Forooshandeh object is held, and
    	/// nothing checks that the number matches an existing ID.
    	/// </summary>
    	private int _ForooshandehPishfarzID;
    	    	
    	#region Entity Properties
    	
        [EntityPropertyInfo(Name = "TakForooshandeh")]
        public virtual System.Nullable<bool> TakForooshandeh
        {
            get
            {
                return _TakForooshandeh;
            }
            set
            {
                var oldValue = _TakForooshandeh;
                _TakForooshandeh = value;
                OnPropertyChanged("TakForooshandeh", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "ForooshandehPishfarzID")]
        public virtual int ForooshandehPishfarzID
        {
            get
            {
                return _ForooshandehPishfarzID;
            }
            set
            {
                var oldValue = _ForooshandehPishfarzID;
                _ForooshandehPishfarzID = value;
                OnPropertyChanged("ForooshandehPishfarzID", oldValue, value);
            }
        }
        
        		
        #endregion Entity Properties
        
        public virtual bool TakForooshandehAvailable
        {
            get
            {
                // Both true and false give true here; only null reports false.
                return TakForooshandeh.HasValue;
            }
        }
        
        public virtual bool ForooshandehPishfarzIDAvailable
        {
            get
            {
                // ID 0 is read as no default chosen, so an explicit 0 cannot be told apart from an
                // unset value.
                return ForooshandehPishfarzID != 0;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
    }
}
