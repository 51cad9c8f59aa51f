/*
 * Defines a persisted ShobehBank record whose property setters store the new value, run any field
 * check, then report the change to the base class with the old and new values. Setting Shahr or
 * Bank also writes the matching ShahrID or BankID key, and setting NamShobeh copies the name onto
 * the sister entity when there is one. The single-argument OnPropertyChanged override rebuilds
 * ShenasehShobeh from the bank's ShenasehBank and this record's CodeShobeh. The Available
 * properties report whether each field differs from its type's default, and Validate re-runs the
 * checks on the three required fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Linq.Expressions;
using Mercury.Framework;
using Commons.Foundation;
namespace Forooshgah
{
	/// <summary>
	/// شعب بانک
	/// شعب بانک
	/// </summary>
	[EntityInfo(Name = "ShobehBank", System = "LayerC")]
	public class ShobehBank : EntityObject
	{
		/// <summary>
		/// When called with "Bank" or "CodeShobeh", rebuilds ShenasehShobeh as the bank code
		/// left-padded with zeros to 3 characters followed by CodeShobeh padded to 5. For example,
		/// ShenasehBank "12" and CodeShobeh "345" give "012" + "00345" = "01200345". PadLeft never
		/// shortens, so a longer code such as "1234" is kept whole and the result is longer than 8
		/// characters.
		/// </summary>
		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			if (name == "Bank" || name == "CodeShobeh")
			{
				// If CodeShobeh, Bank or its ShenasehBank is null, nothing is assigned and
				// ShenasehShobeh keeps whatever value it had before.
				if (CodeShobeh != null)
					if (Bank != null)
						if (Bank.ShenasehBank != null)
							ShenasehShobeh = Bank.ShenasehBank.PadLeft(3, '0') + CodeShobeh.PadLeft(5, '0');
			}
		}
		 #region Properties
		private int _ID;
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
		
		private string _ShenasehShobeh;
		[EntityPropertyInfo(Name = "ShenasehShobeh")]
		public virtual string ShenasehShobeh 
		{ 
			get { return _ShenasehShobeh; }
			set 
			{
				var oldValue = _ShenasehShobeh;
				_ShenasehShobeh = value;
				OnPropertyChanged("ShenasehShobeh", oldValue, value);
			}
		}
		
		private string _CodeShobeh;
		[EntityPropertyInfo(Name = "CodeShobeh")]
		[Required]
		public virtual string CodeShobeh 
		{ 
			get { return _CodeShobeh; }
			set 
			{
				var oldValue = _CodeShobeh;
				_CodeShobeh = value;
				// The check runs after the field is assigned, so it sees the new value through the
				// getter.
				Validate_String("CodeShobeh", CodeShobeh);
				OnPropertyChanged("CodeShobeh", oldValue, value);
			}
		}
		
		private string _NamShobeh;
		[EntityPropertyInfo(Name = "NamShobeh", IsTitleProperty = true)]
		[Required]
		public virtual string NamShobeh 
		{ 
			get { return _NamShobeh; }
			set 
			{
				var oldValue = _NamShobeh;
				_NamShobeh = value;
				Validate_String("NamShobeh", NamShobeh);
				OnPropertyChanged("NamShobeh", oldValue, value);
				// The name is pushed onto the sister entity only when SisterEntity is set; the
				// copy goes through that entity's own setter, so its checks and change
				// notification run as well.
				if (SisterEntity != null)
					ShobehBankSisterEntity.NamShobeh = value;
			}
		}
		
		private Shahr _Shahr;
		[EntityPropertyInfo(Name = "Shahr", ManyToOneColumns = "ShahrID")]
		public virtual Shahr Shahr 
		{ 
			get { return _Shahr; }
			set 
			{
				var oldValue = _Shahr;
				_Shahr = value;
				// While ForeignKeyInsertUpdate is true, ShahrID is left as it is; otherwise it
				// follows the assigned Shahr, and null clears it because default for int? is null.
				if (!ForeignKeyInsertUpdate)
				{
					if (_Shahr != null)
						ShahrID = _Shahr.ID;
					else
						ShahrID = default;
				}
				OnPropertyChanged("Shahr", oldValue, value);
			}
		}
		
		private string _Adress;
		[EntityPropertyInfo(Name = "Adress")]
		public virtual string Adress 
		{ 
			get { return _Adress; }
			set 
			{
				var oldValue = _Adress;
				_Adress = value;
				OnPropertyChanged("Adress", oldValue, value);
			}
		}
		
		private string _ShomarehTelephone;
		[EntityPropertyInfo(Name = "ShomarehTelephone")]
		public virtual string ShomarehTelephone 
		{ 
			get { return _ShomarehTelephone; }
			set 
			{
				var oldValue = _ShomarehTelephone;
				_ShomarehTelephone = value;
				OnPropertyChanged("ShomarehTelephone", oldValue, value);
			}
		}
		
		private Bank _Bank;
		[EntityPropertyInfo(Name = "Bank", ManyToOneColumns = "BankID", ParentChildRelation = true)]
		[Required]
		public virtual Bank Bank 
		{ 
			get { return _Bank; }
			set 
			{
				var oldValue = _Bank;
				_Bank = value;
				// Unlike Shahr, BankID is written whatever the ForeignKeyInsertUpdate flag holds.
				// A null Bank sets BankID to null before Validate_Entity checks the required
				// field.
				if (_Bank != null)
					BankID = _Bank.ID;
				else
					BankID = default;
				Validate_Entity("Bank", Bank);
				OnPropertyChanged("Bank", oldValue, value);
			}
		}
		
		private int _MandehAvalDoreh;
		[EntityPropertyInfo(Name = "MandehAvalDoreh")]
		public virtual int MandehAvalDoreh 
		{ 
			get { return _MandehAvalDoreh; }
			set 
			{
				var oldValue = _MandehAvalDoreh;
				_MandehAvalDoreh = value;
				OnPropertyChanged("MandehAvalDoreh", oldValue, value);
			}
		}
		
		private int _GardeshBedehkar;
		[EntityPropertyInfo(Name = "GardeshBedehkar")]
		public virtual int GardeshBedehkar 
		{ 
			get { return _GardeshBedehkar; }
			set 
			{
				var oldValue = _GardeshBedehkar;
				_GardeshBedehkar = value;
				OnPropertyChanged("GardeshBedehkar", oldValue, value);
			}
		}
		
		private int _GardeshBestankar;
		[EntityPropertyInfo(Name = "GardeshBestankar")]
		public virtual int GardeshBestankar 
		{ 
			get { return _GardeshBestankar; }
			set 
			{
				var oldValue = _GardeshBestankar;
				_GardeshBestankar = value;
				OnPropertyChanged("GardeshBestankar", oldValue, value);
			}
		}
		
		private int _Mandeh;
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
		#endregion
		#region Foreign keys
		/// <summary>
		/// شهر
		/// شهر
		/// </summary>
		[EntityPropertyInfo(Name = "ShahrID", IsForeignKeyProperty = true)]
		public virtual int? ShahrID { get; set; }
		
		/// <summary>
		/// بانک
		/// بانک
		/// </summary>
		[EntityPropertyInfo(Name = "BankID", IsForeignKeyProperty = true, ParentChildRelation = true)]
		public virtual int? BankID { get; set; }

		#endregion
		#region Availability properties
		/// <summary>
		/// Each flag compares against the type's default, so reference and string fields count as
		/// available when they are not null, and an empty string counts as available. Int fields
		/// count as unavailable at zero: a Mandeh of 0 makes MandehAvailable false.
		/// </summary>
		public virtual bool ShenasehShobehAvailable
		{
			get
			{
				return this.ShenasehShobeh != default;
			}
		}

		public virtual bool CodeShobehAvailable
		{
			get
			{
				return this.CodeShobeh != default;
			}
		}

		public virtual bool NamShobehAvailable
		{
			get
			{
				return this.NamShobeh != default;
			}
		}

		public virtual bool ShahrAvailable
		{
			get
			{
				return this.Shahr != default;
			}
		}

		public virtual bool AdressAvailable
		{
			get
			{
				return this.Adress != default;
			}
		}

		public virtual bool ShomarehTelephoneAvailable
		{
			get
			{
				return this.ShomarehTelephone != default;
			}
		}

		public virtual bool BankAvailable
		{
			get
			{
				return this.Bank != default;
			}
		}

		public virtual bool MandehAvalDorehAvailable
		{
			get
			{
				return this.MandehAvalDoreh != default;
			}
		}

		public virtual bool GardeshBedehkarAvailable
		{
			get
			{
				return this.GardeshBedehkar != default;
			}
		}

		public virtual bool GardeshBestankarAvailable
		{
			get
			{
				return this.GardeshBestankar != default;
			}
		}

		public virtual bool MandehAvailable
		{
			get
			{
				return this.Mandeh != default;
			}
		}


		#endregion
		#region IEntityObject implementation
		/// <summary>
		/// The title shown for the record is NamShobeh, which may be null until it is set.
		/// </summary>
		public override string Title
		{ 
            get
            { 
				return this.NamShobeh;
			}
		}

		/// <summary>
		/// Exposes the base SisterEntity typed as ShobehBank; the explicit cast throws
		/// InvalidCastException if SisterEntity holds another entity type.
		/// </summary>
		public virtual ShobehBank ShobehBankSisterEntity
		{
			get
			{
				return (ShobehBank)SisterEntity;
			}
			set
			{
				SisterEntity = value;
			}
		}

		/// <summary>
		/// Returns ID as text, so it reads "0" until an ID is assigned.
		/// </summary>
		public override string Identifier
		{ 
            get
            { 
				return this.ID.ToString();
			}
		}
		#endregion
		public ShobehBank()
		{
		}

		/// <summary>
		/// Checks the same three fields that their setters check, so a record whose setters were
		/// never called is still validated before the base checks run.
		/// </summary>
		public override void Validate()
		{
			Validate_String("CodeShobeh", CodeShobeh);
			Validate_String("NamShobeh", NamShobeh);
			Validate_Entity("Bank", Bank);
			base.Validate();
		}
	} // End of class ShobehBank

} // End of namespace Forooshgah
