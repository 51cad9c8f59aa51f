/*
 * Defines an entity with a required integer Code and a required Onvan, which also serves as its
 * Title; EntityInfo tags it with System="LayerC". Both setters validate the stored value before
 * raising the change event, and Validate runs the same checks before the base ones. Onvan is also
 * pushed to SisterEntity from EntityObject, which ForooshandehSisterEntity exposes with a cast to
 * Forooshandeh.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="Forooshandeh", System="LayerC")]
    public class Forooshandeh : EntityObject
    {
    	
    	private int _ID;
    	
    	private int _Code;
    	
    	private string _Onvan;
    	    	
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
    	
        [EntityPropertyInfo(Name = "Code")]
        [Required]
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
                Validate_Integer("Code", Code);
                OnPropertyChanged("Code", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Onvan", IsTitleProperty=true)]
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
                Validate_String("Onvan", Onvan);
                OnPropertyChanged("Onvan", oldValue, value);
				// This runs after this instance has raised its event, and it goes through the
				// sister's own setter. The sister therefore validates the same value and raises
				// its own change event.
				if(SisterEntity != null)((Forooshandeh)SisterEntity).Onvan = value;
            }
        }
        
        		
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
        
        
        public override string Title 
        {
            get
            {
                // Title returns Onvan unchanged, so it is null until Onvan is set.
                return Onvan;
            }
        }

        public virtual Forooshandeh ForooshandehSisterEntity
        {
            get
            {
                // This is a direct cast: if SisterEntity holds an object of another type, it
                // throws InvalidCastException, and null comes back as null.
                return (Forooshandeh)SisterEntity;
            }
            set
            {
                SisterEntity = value;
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
			// Repeating the checks here covers values that never went through a setter.
			Validate_Integer("Code", Code);
			Validate_String("Onvan", Onvan);
			base.Validate();
		}
    }
}
