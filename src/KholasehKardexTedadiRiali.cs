/*
 * Maps one row of the KholasehKardexTedadiRialiView view onto an EntityObject, as the EntityInfo
 * attribute below declares. Each value sits in a private field behind a virtual property. Its
 * setter saves the old value, writes the new one and passes both to OnPropertyChanged, so a
 * listener sees every assignment along with what it replaced. A matching read-only ...Available
 * property turns each value into a flag, and Identifier gives the key as text. No property touches
 * another's field, so they can be set in any order.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using UI = Mercury.Framework.UI;
namespace Forooshgah {
	/// <summary>
	/// The entity and view names are literal strings, so renaming the class does not change them.
	/// </summary>
	[EntityInfo(Name = "KholasehKardexTedadiRiali", View = "KholasehKardexTedadiRialiView")]
	public class KholasehKardexTedadiRiali : EntityObject {
	
		private int _ID;
	
		/// <summary>
		/// Key with Identity generation means the database supplies ID on insert, so a new object
		/// holds the int default of 0 until then.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get { return _ID; }
			set {
				// The old value is captured and boxed as object before the field changes; if this
				// line came after the assignment, OnPropertyChanged would get the new value twice.
				object p = _ID;
				_ID = value;
				// The setter does no equality check, so this fires on every assignment, even one
				// that stores the same value again.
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
		private string _Barcode;
	
		[EntityPropertyInfo(Name = "Barcode")]
		public virtual string Barcode {
			get { return _Barcode; }
			set {
				object p = _Barcode;
				_Barcode = value;
				OnPropertyChanged ("Barcode", p, value);
			}
		}
		/// <summary>
		/// The amount columns from here to ArzMojoodi are decimal, which holds base-ten fractions
		/// such as 0.1 exactly, unlike double.
		/// </summary>
		private decimal _MojoodiAvalDoreh;
	
		[EntityPropertyInfo(Name = "MojoodiAvalDoreh")]
		public virtual decimal MojoodiAvalDoreh {
			get { return _MojoodiAvalDoreh; }
			set {
				object p = _MojoodiAvalDoreh;
				_MojoodiAvalDoreh = value;
				OnPropertyChanged ("MojoodiAvalDoreh", p, value);
			}
		}
		private decimal _RialAvalDoreh;
	
		[EntityPropertyInfo(Name = "RialAvalDoreh")]
		public virtual decimal RialAvalDoreh {
			get { return _RialAvalDoreh; }
			set {
				object p = _RialAvalDoreh;
				_RialAvalDoreh = value;
				OnPropertyChanged ("RialAvalDoreh", p, value);
			}
		}
		private decimal _Voroodi;
	
		[EntityPropertyInfo(Name = "Voroodi")]
		public virtual decimal Voroodi {
			get { return _Voroodi; }
			set {
				object p = _Voroodi;
				_Voroodi = value;
				OnPropertyChanged ("Voroodi", p, value);
			}
		}
		private decimal _RialVoroodi;
	
		[EntityPropertyInfo(Name = "RialVoroodi")]
		public virtual decimal RialVoroodi {
			get { return _RialVoroodi; }
			set {
				object p = _RialVoroodi;
				_RialVoroodi = value;
				OnPropertyChanged ("RialVoroodi", p, value);
			}
		}
		private decimal _Khorooji;
	
		[EntityPropertyInfo(Name = "Khorooji")]
		public virtual decimal Khorooji {
			get { return _Khorooji; }
			set {
				object p = _Khorooji;
				_Khorooji = value;
				OnPropertyChanged ("Khorooji", p, value);
			}
		}
		private decimal _RialKhorooji;
	
		[EntityPropertyInfo(Name = "RialKhorooji")]
		public virtual decimal RialKhorooji {
			get { return _RialKhorooji; }
			set {
				object p = _RialKhorooji;
				_RialKhorooji = value;
				OnPropertyChanged ("RialKhorooji", p, value);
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
		private decimal _ArzMojoodi;
	
		[EntityPropertyInfo(Name = "ArzMojoodi")]
		public virtual decimal ArzMojoodi {
			get { return _ArzMojoodi; }
			set {
				object p = _ArzMojoodi;
				_ArzMojoodi = value;
				OnPropertyChanged ("ArzMojoodi", p, value);
			}
		}
		/// <summary>
		/// KalaCode is a long while the ID columns are int, so its availability test below compares
		/// with 0L.
		/// </summary>
		private long _KalaCode;
	
		[EntityPropertyInfo(Name = "KalaCode")]
		public virtual long KalaCode {
			get { return _KalaCode; }
			set {
				object p = _KalaCode;
				_KalaCode = value;
				OnPropertyChanged ("KalaCode", p, value);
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
		/// Each ...Available flag compares the stored value with its type's default: 0 for int, 0L
		/// for long, decimal.Zero for decimal and null for string.
		/// </summary>
		public virtual bool KalaIDAvailable {
			get { return KalaID != 0; }
		}
		
		public virtual bool OnvanKalaAvailable {
			// Only null counts as missing, so an empty OnvanKala of "" still gives true.
			get { return OnvanKala != null; }
		}
		
		public virtual bool BarcodeAvailable {
			get { return Barcode != null; }
		}
		
		public virtual bool MojoodiAvalDorehAvailable {
			// A real zero cannot be told apart from an unset value: MojoodiAvalDoreh = 0 gives
			// false, and 0.5 gives true.
			get { return MojoodiAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool RialAvalDorehAvailable {
			get { return RialAvalDoreh != decimal.Zero; }
		}
		
		public virtual bool VoroodiAvailable {
			get { return Voroodi != decimal.Zero; }
		}
		
		public virtual bool RialVoroodiAvailable {
			get { return RialVoroodi != decimal.Zero; }
		}
		
		public virtual bool KhoroojiAvailable {
			get { return Khorooji != decimal.Zero; }
		}
		
		public virtual bool RialKhoroojiAvailable {
			get { return RialKhorooji != decimal.Zero; }
		}
		
		public virtual bool MojoodiAvailable {
			// A negative Mojoodi such as -3 also gives true, since only exact zero is excluded.
			get { return Mojoodi != decimal.Zero; }
		}
		
		public virtual bool RialMojoodiAvailable {
			get { return RialMojoodi != decimal.Zero; }
		}
		
		public virtual bool ArzMojoodiAvailable {
			get { return ArzMojoodi != decimal.Zero; }
		}
		
		public virtual bool KalaCodeAvailable {
			get { return KalaCode != 0L; }
		}
		
		public virtual bool AnbarIDAvailable {
			get { return AnbarID != 0; }
		}
		
		public virtual bool SandooghdarIDAvailable {
			get { return SandooghdarID != 0; }
		}
		
		/// <summary>
		/// Built from ID on each read: ID 42 gives "42", and an object not yet saved gives "0".
		/// </summary>
		public override string Identifier {
	  	get { return ID.ToString (); }
		}
	}
	
}
