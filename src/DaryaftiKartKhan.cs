/*
 * Extends RadifSanadDaryaftPardakht with a required, owning link to a KartKhan, whose key is kept
 * in KartKhanID. The KartKhan setter syncs the key, validates the value at once and then raises
 * the change event. Validate repeats that check before running the base rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="DaryaftiKartKhan")]
    public class DaryaftiKartKhan : RadifSanadDaryaftPardakht
    {
    	
    	private KartKhan _KartKhan;
    	    	
    	#region Entity Properties
    	
        [EntityPropertyInfo(Name = "KartKhan", ManyToOneColumns="KartKhanID", OwnerRelation=true)]
        [Required]
        public virtual KartKhan KartKhan
        {
            get
            {
                return _KartKhan;
            }
            set
            {
                var oldValue = _KartKhan;
                _KartKhan = value;
                // With ForeignKeyInsertUpdate true, KartKhanID is not touched. Otherwise it
                // follows KartKhan and becomes null when KartKhan is cleared.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_KartKhan != null)
                		KartKhanID = _KartKhan.ID;
               		else
                		KartKhanID = default(System.Nullable<int>);
                }
                // The required-link check runs whenever KartKhan is assigned, null included,
                // before listeners hear of the change.
                Validate_Entity("KartKhan", KartKhan);
                OnPropertyChanged("KartKhan", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "KartKhanID", IsForeignKeyProperty = true, OwnerRelation=true)]
        public virtual System.Nullable<int> KartKhanID { get; set; }
        
        		
        #endregion Entity Properties
        
        public virtual bool KartKhanAvailable
        {
            get
            {
                return KartKhan != null;
            }
        }
        
        #region Constructors
    	
        #endregion Constructors
        
        public override void Validate()
		{
			// The check is repeated here so that an instance whose KartKhan setter was never
			// called still goes through it.
			Validate_Entity("KartKhan", KartKhan);
			base.Validate();
		}
    }
}
