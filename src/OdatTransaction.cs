/*
 * Records a dated transaction that ties a Chek to a Sandoogh, using a database-generated identity
 * ID that also serves as its Identifier. The Sandoogh and Chek setters copy the related entity's
 * ID into SandooghID or ChekID unless ForeignKeyInsertUpdate is set. After confirmation, the
 * Chek's MahalChek is taken from the Daryaft document that received that check, and related-entity
 * listeners are notified.
 */
using System;
using System.Linq;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Commons.Collections;
using Mercury.Framework;
using Mercury.Modeling;
using NHibernate.Linq;

namespace Forooshgah
{
	[EntityInfo(Name = "OdatTransaction")]
	public class OdatTransaction : EntityObject
	{
		private int _ID;
		private DateTime? _TarikhOdat;
		private Sandoogh _Sandoogh;
		private Chek _Chek;

		public OdatTransaction()
		{
			// A new instance starts with DefaultDate as its TarikhOdat when one is configured.
			if (DefaultDate.HasValue)
			{
				TarikhOdat = DefaultDate;
			}
		}

		[EntityPropertyInfo(Name = "ID", Identifier = true)]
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
				object oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "TarikhOdat")]
		[Required]
		public virtual DateTime? TarikhOdat
		{
			get
			{
				return _TarikhOdat;
			}

			set
			{
				object oldValue = _TarikhOdat;
				_TarikhOdat = value;
				// The date is validated on every assignment, and Validate checks it again.
				Validate_DateTime("TarikhOdat", TarikhOdat);
				OnPropertyChanged("TarikhOdat", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Sandoogh", ManyToOneColumns = "SandooghID")]
		public virtual Sandoogh Sandoogh
		{
			get
			{
				return _Sandoogh;
			}

			set
			{
				object oldValue = _Sandoogh;
				_Sandoogh = value;

				// While ForeignKeyInsertUpdate is true, setting the navigation leaves the ID
				// column as it is, so a foreign key written directly is not overwritten.
				if (!ForeignKeyInsertUpdate)
				{
					if (_Sandoogh != null)
						SandooghID = _Sandoogh.ID;
					else
						SandooghID = null;
				}

				OnPropertyChanged("Sandoogh", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Chek", ManyToOneColumns = "ChekID")]
		public virtual Chek Chek
		{
			get
			{
				return _Chek;
			}

			set
			{
				object oldValue = _Chek;
				_Chek = value;

				if (!ForeignKeyInsertUpdate)
				{
					if (_Chek != null)
						ChekID = _Chek.ID;
					else
						ChekID = null;
				}

				OnPropertyChanged("Chek", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "SandooghID", IsForeignKeyProperty = true)]
		public virtual int? SandooghID { get; set; }

		[EntityPropertyInfo(Name = "ChekID", IsForeignKeyProperty = true)]
		public virtual int? ChekID { get; set; }

		public virtual bool TarikhOdatAvailable
		{
			get { return TarikhOdat.HasValue; }
		}

		public virtual bool SandooghAvailable
		{
			get { return this.Sandoogh != null; }
		}

		public virtual bool ChekAvailable
		{
			get { return this.Chek != null; }
		}

		public override string Identifier
		{
			get { return ID.ToString(); }
		}

		public override void AfterConfirm()
        {
			base.AfterConfirm();

			// Chek must be non-null. Only a receipt-type (NoeSanad.Daryaft) record for this Chek
			// is used; if none exists, MahalChek stays unchanged but the notification below still
			// fires.
			var daryaftPardakhtChek = ForooshgahContext.DaryaftPardakhtChekWithoutFetch.FirstOrDefault(daryaftPardakht =>
				daryaftPardakht.ChekID == Chek.ID &&
				daryaftPardakht.Sanad.NoeSanad == NoeSanad.Daryaft
			);

			if (daryaftPardakhtChek != null)
			{
				// The sanad ID is copied to a local first, so the next query compares against a
				// plain integer.
				var sanadID = daryaftPardakhtChek.Sanad.ID;
				// First throws if no Daryaft has that ID.
				var daryaft = ForooshgahContext.Daryaft.First(sanad => sanad.ID == sanadID);
				Chek.MahalChek = daryaft.TarafAval;
			}

			OnRelatedEntityChanged(Chek);
        }

		public override void Validate()
		{
			// The date rule runs before the base checks.
			Validate_DateTime("TarikhOdat", TarikhOdat);
			base.Validate();
		}
    }
}
