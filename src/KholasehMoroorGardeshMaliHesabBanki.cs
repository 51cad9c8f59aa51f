/*
 * Maps a row of KholasehMoroorGardeshMaliHesabBankiView onto an EntityObject that has an identity
 * ID, HesabBankiID, OnvanHesabBanki and six decimal amounts. Every setter records the old value,
 * stores the new one and hands both to OnPropertyChanged. Each column has an ...Available flag
 * that is false only at its type's default. Identifier returns ID as a string.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	[EntityInfo(Name = "KholasehMoroorGardeshMaliHesabBanki", View = "KholasehMoroorGardeshMaliHesabBankiView")]
	public class KholasehMoroorGardeshMaliHesabBanki : EntityObject {
	
		private int _ID;
	
		/// <summary>
		/// Required, Key and Identity together make ID the primary key filled in by the database;
		/// before insert it stays 0.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				// Taking p before the write is what lets the notification carry the previous ID
				// beside the new one.
				object p = _ID;
				_ID = value;
				OnPropertyChanged ("ID", p, value);
			}
		}
		private int _HesabBankiID;
	
		[EntityPropertyInfo(Name = "HesabBankiID")]
		public virtual int HesabBankiID {
			get { return _HesabBankiID; }
			set {
				object p = _HesabBankiID;
				_HesabBankiID = value;
				OnPropertyChanged ("HesabBankiID", p, value);
			}
		}
		private string _OnvanHesabBanki;
	
		[EntityPropertyInfo(Name = "OnvanHesabBanki")]
		public virtual string OnvanHesabBanki {
			get { return _OnvanHesabBanki; }
			set {
				object p = _OnvanHesabBanki;
				_OnvanHesabBanki = value;
				OnPropertyChanged ("OnvanHesabBanki", p, value);
			}
		}
		/// <summary>
		/// The amounts have no range attribute and the setters check nothing, so negative values
		/// are stored and reported like any other.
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
		
		public virtual bool HesabBankiIDAvailable {
			// A HesabBankiID of 0 gives false, the same as an object that was never assigned one.
			get { return HesabBankiID != 0; }
		}
		
		public virtual bool OnvanHesabBankiAvailable {
			get { return OnvanHesabBanki != null; }
		}
		
		public virtual bool BedehkariTeyDorehAvailable {
			// Only exact zero is excluded: a value of -250 or 0.01 gives true.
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
			// Decimal equality ignores trailing zeros, so a value of 0.00 equals decimal.Zero and
			// this gives false.
			get { return MandehTajamoeiPayanDoreh != decimal.Zero; }
		}
		
		public virtual bool MandehTajamoeiKolDorehAvailable {
			get { return MandehTajamoeiKolDoreh != decimal.Zero; }
		}
		
		/// <summary>
		/// Identifier is computed from ID on each read, not stored, so it follows any later change
		/// to ID.
		/// </summary>
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
	}
	
}
