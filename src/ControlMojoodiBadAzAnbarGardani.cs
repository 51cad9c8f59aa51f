/*
 * Describes one row that pairs an Anbar and a Kala with two stock figures, Mojoodi and
 * MojoodiShomareshShodeh. The EntityInfo attribute also names a view,
 * ControlMojoodiBadAzAnbarGardaniView. Each setter stores the value and then raises
 * OnPropertyChanged with the old and new values. Anbar and Kala copy the related object's ID into
 * AnbarID and KalaID unless EntityObject.ForeignKeyInsertUpdate is true. The Available properties
 * test each value against its default, so for the two counts, zero reads as absent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ControlMojoodiBadAzAnbarGardani", View="ControlMojoodiBadAzAnbarGardaniView")]
    public class ControlMojoodiBadAzAnbarGardani : EntityObject
    {
    	
    	private int _ID;
    	
    	private Anbar _Anbar;
    	
    	private Kala _Kala;
    	
    	/// <summary>
    	/// This stock figure is a whole number, and no setter checks its sign or range.
    	/// </summary>
    	private int _Mojoodi;
    	
    	private int _MojoodiShomareshShodeh;
    	    	
    	#region Entity Properties
    	
        [EntityPropertyInfo(Name = "ID", Identifier=true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Anbar", ManyToOneColumns="AnbarID")]
        public virtual Anbar Anbar
        {
            get
            {
                return _Anbar;
            }
            set
            {
                var oldValue = _Anbar;
                _Anbar = value;
                // While ForeignKeyInsertUpdate is false, AnbarID is rewritten from Anbar on every
                // set. An Anbar with ID 3 gives AnbarID 3, and null gives a null AnbarID.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_Anbar != null)
                		AnbarID = _Anbar.ID;
               		else
                		AnbarID = default(System.Nullable<int>);
                }
                // The event is raised after the key sync, so listeners see AnbarID already
                // updated.
                OnPropertyChanged("Anbar", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns="KalaID")]
        public virtual Kala Kala
        {
            get
            {
                return _Kala;
            }
            set
            {
                var oldValue = _Kala;
                _Kala = value;
                // KalaID follows the same rule; when the flag is true, KalaID is left for the
                // caller to set.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_Kala != null)
                		KalaID = _Kala.ID;
               		else
                		KalaID = default(System.Nullable<int>);
                }
                OnPropertyChanged("Kala", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual int Mojoodi
        {
            get
            {
                return _Mojoodi;
            }
            set
            {
                var oldValue = _Mojoodi;
                _Mojoodi = value;
                OnPropertyChanged("Mojoodi", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "MojoodiShomareshShodeh")]
        public virtual int MojoodiShomareshShodeh
        {
            get
            {
                return _MojoodiShomareshShodeh;
            }
            set
            {
                var oldValue = _MojoodiShomareshShodeh;
                _MojoodiShomareshShodeh = value;
                OnPropertyChanged("MojoodiShomareshShodeh", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "AnbarID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> AnbarID { get; set; }
        
        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> KalaID { get; set; }
        
        		
        #endregion Entity Properties
        
        public virtual bool AnbarAvailable
        {
            get
            {
                return Anbar != null;
            }
        }
        
        public virtual bool KalaAvailable
        {
            get
            {
                return Kala != null;
            }
        }
        
        public virtual bool MojoodiAvailable
        {
            get
            {
                // Zero is treated as no value, so with Mojoodi = 0 this returns false even after
                // an explicit assignment of 0.
                return Mojoodi != 0;
            }
        }
        
        public virtual bool MojoodiShomareshShodehAvailable
        {
            get
            {
                // Only the value is tested, not whether it was ever set. For example, Mojoodi 12
                // with MojoodiShomareshShodeh 0 gives MojoodiAvailable true and
                // MojoodiShomareshShodehAvailable false.
                return MojoodiShomareshShodeh != 0;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				// The identifier is ID rendered as text.
				return ID.ToString();
			}
		}
    }
}
