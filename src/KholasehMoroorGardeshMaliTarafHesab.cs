/*
 * Maps a row of KholasehMoroorGardeshMaliTarafHesabView onto an EntityObject that has an identity
 * ID, TarafHesabID, OnvanTarafHesab and six decimal amounts. Each setter stores the value and then
 * reports the previous and new values through OnPropertyChanged. The derived ...Available flags
 * treat the type's default as "not present", and Identifier turns ID into a string.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	[EntityInfo(Name = "KholasehMoroorGardeshMaliTarafHesab", View = "KholasehMoroorGardeshMaliTarafHesabView")]
	public class KholasehMoroorGardeshMaliTarafHesab : EntityObject {
	
		private int _ID;
	
		/// <summary>
		/// The database assigns ID on insert because of Identity generation; until then the
		/// property reads 0.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				// p keeps the value from before the write; without it, the notification could not
				// say what the property held before.
				object p = _ID;
				_ID = value;
				OnPropertyChanged ("ID", p, value);
			}
		}
		/// <summary>
		/// TarafHesabID is a plain int, and nothing in this class checks what it refers to.
		/// </summary>
		private int _TarafHesabID;
	
		[EntityPropertyInfo(Name = "TarafHesabID")]
		public virtual int TarafHesabID {
			get { return _TarafHesabID; }
			set {
				object p = _TarafHesabID;
				_TarafHesabID = value;
				OnPropertyChanged ("TarafHesabID", p, value);
			}
		}
		private string _OnvanTarafHesab;
	
		[EntityPropertyInfo(Name = "OnvanTarafHesab")]
		public virtual string OnvanTarafHesab {
			get { return _OnvanTarafHesab; }
			set {
				object p = _OnvanTarafHesab;
				_OnvanTarafHesab = value;
				OnPropertyChanged ("OnvanTarafHesab", p, value);
			}
		}
		/// <summary>
		/// The setters accept any decimal; a sign or range limit is not enforced anywhere in this
		/// class.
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
		private decimal _MandehTajamoeiKolDoreh;
	
		[EntityPropertyInfo(Name = "MandehTajamoeiKolDoreh")]
		public virtual decimal MandehTajamoeiKolDoreh {
			get { return _MandehTajamoeiKolDoreh; }
			set {
				object p = _MandehTajamoeiKolDoreh;
				_MandehTajamoeiKolDoreh = value;
				OnPropertyChanged ("MandehTajamoeiKolDoreh", p, value);
			}
		}
		
		public virtual bool TarafHesabIDAvailable {
			// TarafHesabID = 0 gives false, so an id of 0 reads as absent.
			get { return TarafHesabID != 0; }
		}
		
		public virtual bool OnvanTarafHesabAvailable {
			// An empty OnvanTarafHesab is not null, so "" gives true.
			get { return OnvanTarafHesab != null; }
		}
		
		public virtual bool BedehkariTeyDorehAvailable {
			// Compares only with zero: a BedehkariTeyDoreh of 1500 or -1500 gives true.
			get { return BedehkariTeyDoreh != decimal.Zero; }
		}
		
		public virtual bool BestankariTeyDorehAvailable {
			get { return BestankariTeyDoreh != decimal.Zero; }
		}
		
		public virtual bool BedehkariAvalDorehAvailable {
			get { return BedehkariAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool BestankariAvalDorehAvailable {
			get { return BestankariAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool MandehTajamoeiPayanDorehAvailable {
			get { return MandehTajamoeiPayanDoreh != decimal.Zero; }
		}
		
		public virtual bool MandehTajamoeiKolDorehAvailable {
			// 0.000 equals decimal.Zero under decimal comparison, so MandehTajamoeiKolDoreh =
			// 0.000 also gives false.
			get { return MandehTajamoeiKolDoreh != decimal.Zero; }
		}
		
		/// <summary>
		/// Recomputed from ID each time it is read, so it changes when ID changes, for example from
		/// "0" to the database-assigned value after insert.
		/// </summary>
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
	}
	
}
