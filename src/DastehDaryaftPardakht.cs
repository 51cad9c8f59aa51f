/*
 * Represents a named entry, Onvan, tied to one GoroohDaryaftPardakht enum value, with an ID
 * generated by the database. Both properties are marked Required and are checked twice: once in
 * their setters right after the field is stored, and again in Validate before the base rules run.
 * The enum is held as a nullable, so an unset value can be told apart from every member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="DastehDaryaftPardakht")]
    public class DastehDaryaftPardakht : EntityObject
    {
    	
    	private int _ID;
    	
    	private string _Onvan;
    	
    	/// <summary>
    	/// Null means no group has been chosen yet, which GoroohDaryaftPardakhtAvailable reports.
    	/// </summary>
    	private System.Nullable<GoroohDaryaftPardakht> _GoroohDaryaftPardakht;
    	    	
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
    	
        [EntityPropertyInfo(Name = "Onvan")]
        [Required]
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
                // The check reads the value just stored, so it runs before listeners are notified.
                Validate_String("Onvan", Onvan);
                OnPropertyChanged("Onvan", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "GoroohDaryaftPardakht")]
        [Required]
        public virtual System.Nullable<GoroohDaryaftPardakht> GoroohDaryaftPardakht
        {
            get
            {
                return _GoroohDaryaftPardakht;
            }
            set
            {
                var oldValue = _GoroohDaryaftPardakht;
                _GoroohDaryaftPardakht = value;
                // Validate_Enum receives the nullable as it is, so a null assignment is passed to
                // it too.
                Validate_Enum("GoroohDaryaftPardakht", GoroohDaryaftPardakht);
                OnPropertyChanged("GoroohDaryaftPardakht", oldValue, value);
            }
        }
        
        		
        #endregion Entity Properties
        
        public virtual bool OnvanAvailable
        {
            get
            {
                return Onvan != null;
            }
        }
        
        public virtual bool GoroohDaryaftPardakhtAvailable
        {
            get
            {
                return GoroohDaryaftPardakht.HasValue;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				return ID.ToString();
			}
		}
        
        public override void Validate()
		{
			// These checks repeat the setter checks, so values that were never assigned, such as a
			// null Onvan on a new instance, are still checked.
			Validate_String("Onvan", Onvan);
			Validate_Enum("GoroohDaryaftPardakht", GoroohDaryaftPardakht);
			base.Validate();
		}
    }
}
