/*
 * Defines the MahalJoghrafiaei entity with table-per-hierarchy inheritance. It holds Nam, which
 * serves as its title, plus PishShomareh and CodeVezaratDaraei, each behind a setter that sends
 * notifications. Setting Nam also copies the value to an attached sister entity.
 */
using Mercury.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	
	/// <summary>
	/// InheritanceModel.TPH selects table-per-hierarchy mapping for this type and its subclasses.
	/// </summary>
	[EntityInfo(Name = "MahalJoghrafiaei", InheritanceModel = InheritanceModel.TPH)]
	public class MahalJoghrafiaei : EntityObject {
	
		private int _ID;
	
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				object p = _ID;
				_ID = value;
				OnPropertyChanged ("ID", p, value);
			}
		}
		private string _Nam;
	
		[EntityPropertyInfo(Name = "Nam", IsTitleProperty = true)]
		public virtual string Nam {
			get { return _Nam; }
			set {
				object p = _Nam;
				_Nam = value;
				OnPropertyChanged ("Nam", p, value);
				// This runs after the local notification and only when SisterEntity is non-null;
				// the value goes through the sister's own Nam setter, so that setter raises its
				// own notification.
				if (SisterEntity != null) MahalJoghrafiaeiSisterEntity.Nam = value;
			}
		}
		private string _PishShomareh;
	
		[EntityPropertyInfo(Name = "PishShomareh")]
		public virtual string PishShomareh {
			get { return _PishShomareh; }
			set {
				object p = _PishShomareh;
				_PishShomareh = value;
				OnPropertyChanged ("PishShomareh", p, value);
			}
		}
		private string _CodeVezaratDaraei;
	
		[EntityPropertyInfo(Name = "CodeVezaratDaraei")]
		public virtual string CodeVezaratDaraei {
			get { return _CodeVezaratDaraei; }
			set {
				object p = _CodeVezaratDaraei;
				_CodeVezaratDaraei = value;
				OnPropertyChanged ("CodeVezaratDaraei", p, value);
			}
		}
		
		public virtual bool NamAvailable {
			get { return Nam != null; }
		}
		
		public virtual bool PishShomarehAvailable {
			get { return PishShomareh != null; }
		}
		
		public virtual bool CodeVezaratDaraeiAvailable {
			get { return CodeVezaratDaraei != null; }
		}
		
		/// <summary>
		/// Title is Nam itself, so it is null whenever Nam is.
		/// </summary>
		public override string Title {
		  get { return Nam; }
		}
		public virtual MahalJoghrafiaei MahalJoghrafiaeiSisterEntity { 
			// A null SisterEntity gives null, and a SisterEntity that is not a MahalJoghrafiaei
			// makes this cast throw InvalidCastException.
			get { return (MahalJoghrafiaei) SisterEntity; } 
			set { SisterEntity = value; }
		}
		
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
		
		/// <summary>
		/// Auto-property: unlike ID, Nam, PishShomareh and CodeVezaratDaraei, assigning Type raises
		/// no OnPropertyChanged.
		/// </summary>
		public virtual string Type {get;set;}
	}
	
}
