/*
 * Entity whose EntityInfo names the SoodBeTafkikFactorView view, exposing an identity ID plus int
 * and string columns: SanadID, ShomarehSanad, TarikhShamsi, SarJam, Mandeh and Sood. Each setter
 * stores its value and raises a change notification carrying old and new values. Each Available
 * flag reports whether its column holds a non-default value, meaning non-zero for int columns and
 * non-null for TarikhShamsi. No validation is overridden.
 */
using System.ComponentModel.DataAnnotations;
using Mercury.Operational;
using Commons.Foundation;
using Mercury.Framework;
using Mercury.Json;
using Commons.Reactive;
using Forooshgah;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "SoodBeTafkikFactor", View = "SoodBeTafkikFactorView")]
	public class SoodBeTafkikFactor : EntityObject
	{
		
		private int _ID;
		private int _SanadID;
		private int _ShomarehSanad;
		private string _TarikhShamsi;
		private int _SarJam;
		private int _Mandeh;
		private int _Sood;
		
		/// <summary>
		/// Identity key marked as database generated; a new instance holds 0 until a value is
		/// assigned.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID
		{
			get { return _ID; }
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "SanadID")]
		public virtual int SanadID
		{
			get { return _SanadID; }
			set
			{
				var oldValue = _SanadID;
				_SanadID = value;
				OnPropertyChanged("SanadID", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "ShomarehSanad")]
		public virtual int ShomarehSanad
		{
			get { return _ShomarehSanad; }
			set
			{
				var oldValue = _ShomarehSanad;
				_ShomarehSanad = value;
				OnPropertyChanged("ShomarehSanad", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "TarikhShamsi")]
		public virtual string TarikhShamsi
		{
			get { return _TarikhShamsi; }
			set
			{
				var oldValue = _TarikhShamsi;
				_TarikhShamsi = value;
				OnPropertyChanged("TarikhShamsi", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "SarJam")]
		public virtual int SarJam
		{
			get { return _SarJam; }
			set
			{
				var oldValue = _SarJam;
				_SarJam = value;
				OnPropertyChanged("SarJam", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "Mandeh")]
		public virtual int Mandeh
		{
			get { return _Mandeh; }
			set
			{
				var oldValue = _Mandeh;
				_Mandeh = value;
				OnPropertyChanged("Mandeh", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "Sood")]
		public virtual int Sood
		{
			get { return _Sood; }
			set
			{
				var oldValue = _Sood;
				_Sood = value;
				OnPropertyChanged("Sood", oldValue, value);
			}
		}
		
		/// <summary>
		/// Zero counts as absent, so a stored 0 reports false; the other int flags below follow the
		/// same rule.
		/// </summary>
		public virtual bool SanadIDAvailable { get { return SanadID != 0; } }
			
		public virtual bool ShomarehSanadAvailable { get { return ShomarehSanad != 0; } }
			
		/// <summary>
		/// Only null counts as absent here, so an empty TarikhShamsi still reports true.
		/// </summary>
		public virtual bool TarikhShamsiAvailable { get { return TarikhShamsi != null; } }
			
		public virtual bool SarJamAvailable { get { return SarJam != 0; } }
			
		public virtual bool MandehAvailable { get { return Mandeh != 0; } }
			
		/// <summary>
		/// A Sood of 0 with a Mandeh of 150 gives SoodAvailable false and MandehAvailable true.
		/// </summary>
		public virtual bool SoodAvailable { get { return Sood != 0; } }
			
		public override string Identifier
		{ 
			// Converts the key to text: ID 42 gives "42", and an instance whose ID is still 0
			// gives "0".
			get { return ID.ToString(); }
		}
		
		
		public SoodBeTafkikFactor()
		{
		}
	}
	
}
