/*
 * Holds one row that ties an optional Kala and an optional GoroohKala to an integer Shakhes, under
 * an ID generated by the database. Each setter stores the value and then raises OnPropertyChanged
 * with the old and new values. The two link properties copy the related object's ID into KalaID or
 * GoroohKalaID unless EntityObject.ForeignKeyInsertUpdate is true; in that case the ID properties
 * are set on their own. No property is validated, so any combination is accepted, including both
 * links null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="DastresiSariKala")]
    public class DastresiSariKala : EntityObject
    {
    	
    	private int _ID;
    	
    	private Kala _Kala;
    	
    	/// <summary>
    	/// Shakhes is a plain integer with no range check, and ShakhesAvailable treats zero as
    	/// unset.
    	/// </summary>
    	private int _Shakhes;
    	
    	private GoroohKala _GoroohKala;
    	    	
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
                // A Kala with ID 21 sets KalaID to 21, and null sets KalaID to null. The whole
                // step is skipped while the flag is true.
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
    	
        [EntityPropertyInfo(Name = "Shakhes")]
        public virtual int Shakhes
        {
            get
            {
                return _Shakhes;
            }
            set
            {
                var oldValue = _Shakhes;
                _Shakhes = value;
                OnPropertyChanged("Shakhes", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "GoroohKala", ManyToOneColumns="GoroohKalaID")]
        public virtual GoroohKala GoroohKala
        {
            get
            {
                return _GoroohKala;
            }
            set
            {
                var oldValue = _GoroohKala;
                _GoroohKala = value;
                // GoroohKalaID is driven the same way and apart from Kala, so a row may carry
                // either link, both links or neither.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                	if(_GoroohKala != null)
                		GoroohKalaID = _GoroohKala.ID;
               		else
                		GoroohKalaID = default(System.Nullable<int>);
                }
                OnPropertyChanged("GoroohKala", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> KalaID { get; set; }
        
        [EntityPropertyInfo(Name = "GoroohKalaID", IsForeignKeyProperty = true)]
        public virtual System.Nullable<int> GoroohKalaID { get; set; }
        
        		
        #endregion Entity Properties
        
        public virtual bool KalaAvailable
        {
            get
            {
                return Kala != null;
            }
        }
        
        public virtual bool ShakhesAvailable
        {
            get
            {
                // A Shakhes of 0 reports false, and any other value, negative ones included,
                // reports true.
                return Shakhes != 0;
            }
        }
        
        public virtual bool GoroohKalaAvailable
        {
            get
            {
                return GoroohKala != null;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				// The identifier is ID as text.
				return ID.ToString();
			}
		}
    }
}
