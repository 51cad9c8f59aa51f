/*
 * Maps a row of the KholasehSoodBeTafkikKala view onto an EntityObject that has an identity ID,
 * the ints KalaID and AnbarID, three strings and three decimal amounts. Setters report the old and
 * new values through OnPropertyChanged, the ...Available flags compare each value with its
 * default, and Identifier returns ID as text.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	/// <summary>
	/// View repeats the entity Name here.
	/// </summary>
	[EntityInfo(Name = "KholasehSoodBeTafkikKala", View = "KholasehSoodBeTafkikKala")]
	public class KholasehSoodBeTafkikKala : EntityObject {
	
		private int _ID;
	
		/// <summary>
		/// Identity generation means ID stays 0 on a new object until the database fills it in.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				// The old value has to be captured before the assignment so that OnPropertyChanged
				// can be given both values.
				object p = _ID;
				_ID = value;
				OnPropertyChanged ("ID", p, value);
			}
		}
		private int _KalaID;
	
		[EntityPropertyInfo(Name = "KalaID")]
		public virtual int KalaID {
			get { return _KalaID; }
			set {
				object p = _KalaID;
				_KalaID = value;
				OnPropertyChanged ("KalaID", p, value);
			}
		}
		/// <summary>
		/// CodeKala is a string here, so a value such as "007" keeps its leading zeros.
		/// </summary>
		private string _CodeKala;
	
		[EntityPropertyInfo(Name = "CodeKala")]
		public virtual string CodeKala {
			get { return _CodeKala; }
			set {
				object p = _CodeKala;
				_CodeKala = value;
				OnPropertyChanged ("CodeKala", p, value);
			}
		}
		private string _OnvanKala;
	
		[EntityPropertyInfo(Name = "OnvanKala")]
		public virtual string OnvanKala {
			get { return _OnvanKala; }
			set {
				object p = _OnvanKala;
				_OnvanKala = value;
				OnPropertyChanged ("OnvanKala", p, value);
			}
		}
		private string _BarcodeKala;
	
		[EntityPropertyInfo(Name = "BarcodeKala")]
		public virtual string BarcodeKala {
			get { return _BarcodeKala; }
			set {
				object p = _BarcodeKala;
				_BarcodeKala = value;
				OnPropertyChanged ("BarcodeKala", p, value);
			}
		}
		private decimal _Mojoodi;
	
		[EntityPropertyInfo(Name = "Mojoodi")]
		public virtual decimal Mojoodi {
			get { return _Mojoodi; }
			set {
				object p = _Mojoodi;
				_Mojoodi = value;
				OnPropertyChanged ("Mojoodi", p, value);
			}
		}
		private decimal _RialMojoodi;
	
		[EntityPropertyInfo(Name = "RialMojoodi")]
		public virtual decimal RialMojoodi {
			get { return _RialMojoodi; }
			set {
				object p = _RialMojoodi;
				_RialMojoodi = value;
				OnPropertyChanged ("RialMojoodi", p, value);
			}
		}
		/// <summary>
		/// SoodNakhales has no sign check, so a negative value such as -120 is stored as given.
		/// </summary>
		private decimal _SoodNakhales;
	
		[EntityPropertyInfo(Name = "SoodNakhales")]
		public virtual decimal SoodNakhales {
			get { return _SoodNakhales; }
			set {
				object p = _SoodNakhales;
				_SoodNakhales = value;
				OnPropertyChanged ("SoodNakhales", p, value);
			}
		}
		private int _AnbarID;
	
		[EntityPropertyInfo(Name = "AnbarID")]
		public virtual int AnbarID {
			get { return _AnbarID; }
			set {
				object p = _AnbarID;
				_AnbarID = value;
				OnPropertyChanged ("AnbarID", p, value);
			}
		}
		
		public virtual bool KalaIDAvailable {
			get { return KalaID != 0; }
		}
		
		public virtual bool CodeKalaAvailable {
			// Only null fails this test, so a CodeKala of "" counts as available.
			get { return CodeKala != null; }
		}
		
		public virtual bool OnvanKalaAvailable {
			get { return OnvanKala != null; }
		}
		
		public virtual bool BarcodeKalaAvailable {
			get { return BarcodeKala != null; }
		}
		
		public virtual bool MojoodiAvailable {
			get { return Mojoodi != decimal.Zero; }
		}
		
		public virtual bool RialMojoodiAvailable {
			get { return RialMojoodi != decimal.Zero; }
		}
		
		public virtual bool SoodNakhalesAvailable {
			// SoodNakhales of exactly 0 gives false, the same as if it were never set; -120 gives
			// true.
			get { return SoodNakhales != decimal.Zero; }
		}
		
		public virtual bool AnbarIDAvailable {
			get { return AnbarID != 0; }
		}
		
		/// <summary>
		/// ID 15 gives "15", and before insert it gives "0".
		/// </summary>
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
	}
	
}
