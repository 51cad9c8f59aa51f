/*
 * Describes a record with an integer Code, a text Onvan and a link named Ostan to a
 * MahalJoghrafiaei, keyed by an ID generated by the database. Each setter stores the value and
 * then raises OnPropertyChanged with the old and new values, and no setter validates. Setting
 * Ostan also writes the related object's ID into OstanID unless
 * EntityObject.ForeignKeyInsertUpdate is true. The Available properties report a non-zero Code, a
 * non-null Onvan and a non-null Ostan.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="EdarehKolOmoorMaliati")]
    public class EdarehKolOmoorMaliati : EntityObject
    {
    	
    	private int _ID;
    	
    	private int _Code;
    	
    	private string _Onvan;
    	
    	private MahalJoghrafiaei _Ostan;
    	    	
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
    	
        /// <summary>
        /// Code has no Required attribute and no check, so nothing in this class stops 0 or
        /// repeated codes; CodeAvailable treats 0 as unset.
        /// </summary>
        [EntityPropertyInfo(Name = "Code")]
        public virtual int Code
        {
            get
            {
                return _Code;
            }
            set
            {
                var oldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Onvan")]
        public virtual string Onvan
        {
            get
            {
                return _Onvan;
            }
            set
            {
                var oldValue = _Onvan;
                _Onvan = value;
                OnPropertyChanged("Onvan", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Ostan", ManyToOneColumns="OstanID")]
        public virtual MahalJoghrafiaei Ostan
        {
            get
            {
                return _Ostan;
            }
            set
            {
                var oldValue = _Ostan;
                _Ostan = value;
                // When the flag is false, clearing Ostan also clears OstanID, and an Ostan with ID
                // 8 sets OstanID to 8.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_Ostan != null)
                		OstanID = _Ostan.ID;
               		else
                		OstanID = default(System.Nullable<int>);
                }
                OnPropertyChanged("Ostan", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "OstanID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> OstanID { get; set; }
        
        		
        #endregion Entity Properties
        
        public virtual bool CodeAvailable
        {
            get
            {
                return Code != 0;
            }
        }
        
        public virtual bool OnvanAvailable
        {
            get
            {
                return Onvan != null;
            }
        }
        
        public virtual bool OstanAvailable
        {
            get
            {
                return Ostan != null;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				// The identifier is built from ID, not from Code.
				return ID.ToString();
			}
		}
    }
}
