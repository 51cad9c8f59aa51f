/*
 * Holds one settlement-related document read through a database view, exposing its ID, document
 * number, type, total and settlement link as change-notifying properties. Every setter records the
 * old value, stores the new one and calls OnPropertyChanged with both. The document number is also
 * pushed to a sister entity when one is attached, and the Available flags treat zero or null as
 * unset.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework.NHibernateIntegration;
using Forooshgah.SharedRules;
using Mercury.Framework.NHibernateIntegration.Linq;
using System.ComponentModel.DataAnnotations.Schema;


namespace Forooshgah
{
    [Table("AsnadDaryaftPardakhtView")]
    [EntityInfo(Name = "AsnadDaryaftPardakht", View ="AsnadDAryaftPardakhtView")]
    
    public class AsnadDaryaftPardakht : EntityObject {
        	
        [EntityPropertyInfo(Name="ID",Identifier=true)]
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Required]
        		public override int ID {
        		get { return this._ID; }
        		set {
                    object oldValue = _ID;
                    this._ID = value;
                    OnPropertyChanged("ID", oldValue, value);
            			}
        }

        private int _ID;
        
        [EntityPropertyInfo(Name="ShomarehSanad",IsTitleProperty=true)]
        	public virtual int ShomarehSanad {
		get { return this._ShomarehSanad; }
		set {
            object oldValue = _ShomarehSanad;
            this._ShomarehSanad = value;
            OnPropertyChanged("ShomarehSanad", oldValue, value);
			// The inequality check skips the write when the sister already holds the value, so a
			// sister whose own setter mirrors back to this object stops after one round instead of
			// recursing.
			if (SisterEntity != null && AsnadDaryaftPardakhtSisterEntity.ShomarehSanad != value)
    			AsnadDaryaftPardakhtSisterEntity.ShomarehSanad = value;
    			}
        	}

        private int _ShomarehSanad;
        [EntityPropertyInfo(Name="NoeSanad")]
        	public virtual NoeSanad? NoeSanad {
		get { return this._NoeSanad; }
		set {
            object oldValue = _NoeSanad;
            this._NoeSanad = value;
            OnPropertyChanged("NoeSanad", oldValue, value);
			}
        	}

        private NoeSanad? _NoeSanad;
        [EntityPropertyInfo(Name="SarJam")]
        	public virtual int SarJam {
		get { return this._SarJam; }
		set {
            object oldValue = _SarJam;
            this._SarJam = value;
            OnPropertyChanged("SarJam", oldValue, value);
			}
        	}

        private int _SarJam;
        
        [EntityPropertyInfo(Name="SanadTasviehID")]
        	public virtual int SanadTasviehID {
		get { return this._SanadTasviehID; }
		set {
            object oldValue = _SanadTasviehID;
            this._SanadTasviehID = value;
            OnPropertyChanged("SanadTasviehID", oldValue, value);
			}
        	}

        private int _SanadTasviehID;
        		/// <summary>
        		/// Zero stands for unset in these flags, so a stored value of 0 reads as
        		/// unavailable; SarJam 0 gives false, SarJam 250 gives true.
        		/// </summary>
        		public virtual bool ShomarehSanadAvailable { get { return  (ShomarehSanad) != (0); } }
		public virtual bool NoeSanadAvailable { get { return  NoeSanad != null; } }
		public virtual bool SarJamAvailable { get { return  (SarJam) != (0); } }
		public virtual bool SanadTasviehIDAvailable { get { return  (SanadTasviehID) != (0); } }
        public override string Title
        {
		    get { return (ShomarehSanad).ToString(); }
        }
        
      
		public virtual AsnadDaryaftPardakht AsnadDaryaftPardakhtSisterEntity {
			// SisterEntity must be null or an AsnadDaryaftPardakht, since the cast throws
			// InvalidCastException for any other type.
			get { return (AsnadDaryaftPardakht) SisterEntity; }
			set { SisterEntity = value; }
		}
		
		/// <summary>
		/// Identifier is just the ID as text, so an ID of 42 gives "42".
		/// </summary>
		public override string Identifier { get { return (ID).ToString(); } }
        }
}
