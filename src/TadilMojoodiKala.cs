/*
 * Holds one requested new quantity (MeghdarJadid) for a Kala, and the static Tadil turns a list of
 * these into stock documents for a single Anbar. Tadil first requires
 * ForooshgahContext.DorehMaliJariIsDorehMaliFaal() to be true, and rejects the whole list if any
 * item has no MojoodiAnbar row at all. It then fills a "KasriAnbarGardani" SanadAnbar with the
 * amounts to take off for items whose stock is above the target. A "SarakAnbarGardani" SanadAnbar
 * gets the amounts to add for items below it, and each document is confirmed only if it has lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using Mercury.Framework;
using Commons.Foundation;
namespace Forooshgah
{
	/// <summary>
	/// تعدیل موجودی کالا
	/// تعدیل موجودی کالا
	/// </summary>
	[EntityInfo(Name = "TadilMojoodiKala")]
	public class TadilMojoodiKala : EntityObject
	{
				/// <summary>
				/// Example for one item with a MojoodiAnbar row for this anbar: stock 10 and
				/// MeghdarJadid 7 give a kasri line of 3. MeghdarJadid 12 gives a sarak line of 2,
				/// and MeghdarJadid 10 gives no line in either document.
				/// </summary>
				public static void Tadil(List<TadilMojoodiKala> tadilList, Anbar anbar)
		{
			if (!ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
			{
				throw new ValidationException("دوره مالی جاری و فعال یکسان نیستند، فقط در دوره مالی فعال میتوانید سند تعدیل ثبت نمایید.");
			}

			List<Kala> kalaWithoutSanad = new List<Kala>();
			List<MojoodiAnbar> mojoodiAnbar = ForooshgahContext.MojoodiAnbar.ToList();
			tadilList.ForEach(delegate(TadilMojoodiKala tadil)
			{
				// This check counts rows by KalaID across every anbar. An item with stock only in
				// another anbar therefore passes here, and the filters below skip it because they
				// also match AnbarID.
				if (mojoodiAnbar.Count(m => m.KalaID == tadil.KalaID) == 0)
					kalaWithoutSanad.Add(tadil.Kala);
			});
			// All failing items are gathered first, so the thrown message lists every item's Onvan
			// on its own line instead of stopping at the first.
			if (kalaWithoutSanad.Count != 0)
			{
				string strError = "برای کالاهای زیر هیچ سندی صادر نشده است: \n";
				kalaWithoutSanad.ForEach(delegate(Kala kala) { strError += kala.Onvan + "\n"; });
				throw new ValidationException(strError);
			}

			SanadAnbar kasri = new SanadAnbar();
			kasri.AfterCreation();
			// SingleOrDefault gives null when no NoeSanadAnbar has this code and throws if more
			// than one does.
			kasri.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.SingleOrDefault(noeSanadAnbar => noeSanadAnbar.Code == "KasriAnbarGardani");
			kasri.Anbar = anbar;
			// Each tadil is looked up by KalaID and anbar.ID. SingleOrDefault throws if that pair
			// has more than one MojoodiAnbar row, and the null test drops items with no row before
			// .Mojoodi is read.
			tadilList.Where(
				tadil => ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID) != default
					&& ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID).Mojoodi > tadil.MeghdarJadid)
				.ForEach(tadil => kasri.Radifha.Add(new RadifSanadKala
				{
					Kala = ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == tadil.KalaID),
					Meghdar = ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID).Mojoodi - tadil.MeghdarJadid
				}));
			// An empty document is never confirmed, so a list where every target equals current
			// stock produces no document.
			if (kasri.Radifha.Count != 0)
				kasri.Confirm();

			SanadAnbar sarak = new SanadAnbar();
			sarak.AfterCreation();
			sarak.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.SingleOrDefault(noeSanadAnbar => noeSanadAnbar.Code == "SarakAnbarGardani");
			sarak.Anbar = anbar;
			// These lookups run after kasri.Confirm() has returned, reading MojoodiAnbar afresh.
			tadilList.Where(
				tadil => ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID) != default
					&& ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID).Mojoodi < tadil.MeghdarJadid)
				.ForEach(tadil => sarak.Radifha.Add(new RadifSanadKala
				{
					Kala = ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == tadil.KalaID),
					Meghdar = tadil.MeghdarJadid - ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == tadil.KalaID && mojoodi.AnbarID == anbar.ID).Mojoodi
				}));
			if (sarak.Radifha.Count != 0)
				sarak.Confirm();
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
		
		private Kala _Kala;
		[EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID")]
		[Required]
		public virtual Kala Kala 
		{ 
			get { return _Kala; }
			set 
			{
				var oldValue = _Kala;
				_Kala = value;
				// KalaID follows the assigned Kala only while ForeignKeyInsertUpdate is false;
				// null clears it.
				if (!ForeignKeyInsertUpdate)
				{
					if (_Kala != null)
						KalaID = _Kala.ID;
					else
						KalaID = default;
				}
				Validate_Entity("Kala", Kala);
				OnPropertyChanged("Kala", oldValue, value);
			}
		}
		
		private decimal _MeghdarJadid;
		[EntityPropertyInfo(Name = "MeghdarJadid")]
		[Required]
		public virtual decimal MeghdarJadid 
		{ 
			get { return _MeghdarJadid; }
			set 
			{
				var oldValue = _MeghdarJadid;
				_MeghdarJadid = value;
				Validate_Decimal("MeghdarJadid", MeghdarJadid);
				OnPropertyChanged("MeghdarJadid", oldValue, value);
			}
		}
		#endregion
		#region Foreign keys
		/// <summary>
		/// کالا
		/// کالا
		/// </summary>
		[EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
		public virtual int? KalaID { get; set; }

		#endregion
		#region Availability properties
		public virtual bool KalaAvailable
		{
			get
			{
				return this.Kala != default;
			}
		}

		/// <summary>
		/// A MeghdarJadid of 0 reports as unavailable, even though Tadil treats 0 as a real target
		/// and removes the whole stock.
		/// </summary>
		public virtual bool MeghdarJadidAvailable
		{
			get
			{
				return this.MeghdarJadid != default;
			}
		}


		#endregion
		#region IEntityObject implementation
		public override string Identifier
		{ 
            get
            { 
				return this.ID.ToString();
			}
		}
		#endregion
		public TadilMojoodiKala()
		{
		}

		/// <summary>
		/// Re-checks the two required fields even if their setters were never called, then runs the
		/// base checks.
		/// </summary>
		public override void Validate()
		{
			Validate_Entity("Kala", Kala);
			Validate_Decimal("MeghdarJadid", MeghdarJadid);
			base.Validate();
		}
	} // End of class TadilMojoodiKala

} // End of namespace Forooshgah
