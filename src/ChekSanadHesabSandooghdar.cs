/*
 * Holds one stored row that links a Chek to a SanadHesabSandooghdar and carries an optional
 * Daryafti flag. Each setter stores the new value and then reports the old and new values through
 * OnPropertyChanged from EntityObject. Setting Chek or Sanad also copies the related object's ID
 * into ChekID or SanadID, but only while the static EntityObject.ForeignKeyInsertUpdate flag is
 * false. When that flag is true, the ID properties are left as they are and are set on their own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ChekSanadHesabSandooghdar")]
    public class ChekSanadHesabSandooghdar : EntityObject
    {
    	
    	/// <summary>
    	/// Backing store for ID; the attributes on ID mark it as the key that the database
    	/// generates.
    	/// </summary>
    	private int _ID;
    	
    	private Chek _Chek;
    	
    	private System.Nullable<bool> _Daryafti;
    	
    	private SanadHesabSandooghdar _Sanad;
    	    	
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
                // The old value is captured before the field is overwritten, so the notification
                // can carry both values.
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Chek", ManyToOneColumns="ChekID")]
        public virtual Chek Chek
        {
            get
            {
                return _Chek;
            }
            set
            {
                var oldValue = _Chek;
                _Chek = value;
                // This step is skipped while ForeignKeyInsertUpdate is true, so ChekID keeps
                // whatever was assigned to it directly. Otherwise null clears ChekID, and a Chek
                // with ID 7 sets ChekID to 7.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_Chek != null)
                		ChekID = _Chek.ID;
               		else
                		ChekID = default(System.Nullable<int>);
                }
                // The event is raised after ChekID is synced, so a listener already sees the
                // matching key.
                OnPropertyChanged("Chek", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Daryafti")]
        public virtual System.Nullable<bool> Daryafti
        {
            get
            {
                return _Daryafti;
            }
            set
            {
                var oldValue = _Daryafti;
                _Daryafti = value;
                OnPropertyChanged("Daryafti", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Sanad", ManyToOneColumns="SanadID")]
        public virtual SanadHesabSandooghdar Sanad
        {
            get
            {
                return _Sanad;
            }
            set
            {
                var oldValue = _Sanad;
                _Sanad = value;
                // SanadID follows Sanad under the same rule as ChekID follows Chek.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_Sanad != null)
                		SanadID = _Sanad.ID;
               		else
                		SanadID = default(System.Nullable<int>);
                }
                OnPropertyChanged("Sanad", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "ChekID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> ChekID { get; set; }
        
        [EntityPropertyInfo(Name = "SanadID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> SanadID { get; set; }
        
        		
        #endregion Entity Properties
        
        public virtual bool ChekAvailable
        {
            get
            {
                return Chek != null;
            }
        }
        
        public virtual bool DaryaftiAvailable
        {
            get
            {
                // Daryafti has three states: null gives false here, while both true and false give
                // true.
                return Daryafti.HasValue;
            }
        }
        
        public virtual bool SanadAvailable
        {
            get
            {
                return Sanad != null;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				// The identifier is the numeric ID as text, so ID 15 yields "15"; before ID is
				// assigned, it yields "0".
				return ID.ToString();
			}
		}
    }
}
