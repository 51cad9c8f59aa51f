/*
 * Maps a row of the KholasehMoroorGardeshMaliSandooghdar view onto an EntityObject that has an
 * identity ID, SandooghdarID, OnvanSandooghdar and five decimal amounts. Each setter passes the
 * old and new value to OnPropertyChanged in the same way. The ...Available flags report whether a
 * value differs from its default, and Identifier exposes ID as text.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	/// <summary>
	/// Here View is the same string as Name, with no separate view name.
	/// </summary>
	[EntityInfo(Name = "KholasehMoroorGardeshMaliSandooghdar", View = "KholasehMoroorGardeshMaliSandooghdar")]
	public class KholasehMoroorGardeshMaliSandooghdar : EntityObject {
	
		private int _ID;
	
		/// <summary>
		/// Identity generation leaves ID at 0 on a new object until the database supplies it on
		/// insert.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				// The previous ID is boxed into p first so that the notification can report both
				// values.
				object p = _ID;
				_ID = value;
				OnPropertyChanged ("ID", p, value);
			}
		}
		private int _SandooghdarID;
	
		[EntityPropertyInfo(Name = "SandooghdarID")]
		public virtual int SandooghdarID {
			get { return _SandooghdarID; }
			set {
				object p = _SandooghdarID;
				_SandooghdarID = value;
				OnPropertyChanged ("SandooghdarID", p, value);
			}
		}
		/// <summary>
		/// OnvanSandooghdar accepts any string, including null, and the setter notifies with
		/// whatever it receives.
		/// </summary>
		private string _OnvanSandooghdar;
	
		[EntityPropertyInfo(Name = "OnvanSandooghdar")]
		public virtual string OnvanSandooghdar {
			get { return _OnvanSandooghdar; }
			set {
				object p = _OnvanSandooghdar;
				_OnvanSandooghdar = value;
				OnPropertyChanged ("OnvanSandooghdar", p, value);
			}
		}
		/// <summary>
		/// No setter here checks sign or range, so any decimal, negative ones included, is stored
		/// as given.
		/// </summary>
		private decimal _BedehkariTeyDoreh;
	
		[EntityPropertyInfo(Name = "BedehkariTeyDoreh")]
		public virtual decimal BedehkariTeyDoreh {
			get { return _BedehkariTeyDoreh; }
			set {
				object p = _BedehkariTeyDoreh;
				_BedehkariTeyDoreh = value;
				OnPropertyChanged ("BedehkariTeyDoreh", p, value);
			}
		}
		private decimal _BestankariTeyDoreh;
	
		[EntityPropertyInfo(Name = "BestankariTeyDoreh")]
		public virtual decimal BestankariTeyDoreh {
			get { return _BestankariTeyDoreh; }
			set {
				object p = _BestankariTeyDoreh;
				_BestankariTeyDoreh = value;
				OnPropertyChanged ("BestankariTeyDoreh", p, value);
			}
		}
		private decimal _BedehkariAvalDoreh;
	
		[EntityPropertyInfo(Name = "BedehkariAvalDoreh")]
		public virtual decimal BedehkariAvalDoreh {
			get { return _BedehkariAvalDoreh; }
			set {
				object p = _BedehkariAvalDoreh;
				_BedehkariAvalDoreh = value;
				OnPropertyChanged ("BedehkariAvalDoreh", p, value);
			}
		}
		private decimal _BestankariAvalDoreh;
	
		[EntityPropertyInfo(Name = "BestankariAvalDoreh")]
		public virtual decimal BestankariAvalDoreh {
			get { return _BestankariAvalDoreh; }
			set {
				object p = _BestankariAvalDoreh;
				_BestankariAvalDoreh = value;
				OnPropertyChanged ("BestankariAvalDoreh", p, value);
			}
		}
		private decimal _MandehTajamoeiPayanDoreh;
	
		[EntityPropertyInfo(Name = "MandehTajamoeiPayanDoreh")]
		public virtual decimal MandehTajamoeiPayanDoreh {
			get { return _MandehTajamoeiPayanDoreh; }
			set {
				object p = _MandehTajamoeiPayanDoreh;
				_MandehTajamoeiPayanDoreh = value;
				OnPropertyChanged ("MandehTajamoeiPayanDoreh", p, value);
			}
		}
		
		public virtual bool SandooghdarIDAvailable {
			get { return SandooghdarID != 0; }
		}
		
		public virtual bool OnvanSandooghdarAvailable {
			// Tests only for null: an OnvanSandooghdar of "" still counts as available.
			get { return OnvanSandooghdar != null; }
		}
		
		public virtual bool BedehkariTeyDorehAvailable {
			get { return BedehkariTeyDoreh != decimal.Zero; }
		}
		
		public virtual bool BestankariTeyDorehAvailable {
			get { return BestankariTeyDoreh != decimal.Zero; }
		}
		
		public virtual bool BedehkariAvalDorehAvailable {
			// A BedehkariAvalDoreh of 0 or 0.00 gives false, and any other value, such as -10,
			// gives true.
			get { return BedehkariAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool BestankariAvalDorehAvailable {
			get { return BestankariAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool MandehTajamoeiPayanDorehAvailable {
			// Zero and unset look the same here, since both leave MandehTajamoeiPayanDoreh at
			// decimal.Zero.
			get { return MandehTajamoeiPayanDoreh != decimal.Zero; }
		}
		
		/// <summary>
		/// ID 7 gives "7", and an unsaved object gives "0".
		/// </summary>
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
	}
	
}
