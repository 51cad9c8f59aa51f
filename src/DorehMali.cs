/*
 * Models a period that has a title, start and end dates and an open/closed flag, and carries its
 * data into the next period. Closing marks the old period closed and confirms the new one. It then
 * turns each warehouse's stock rows into opening stock documents and creates opening balances for
 * banks, parties and cash boxes. Reopening deletes the active period's opening records and
 * documents, deletes that period and marks this one open. Both paths end by writing the active
 * period's ID into every user's settings and into the shared states. ClosingAvailable and
 * OpeningAvailable throw ApplicationException when the action is not allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mercury.Framework;
using NHibernate.Linq;

namespace Forooshgah
{
	[EntityInfo(Name="DorehMali")]
	public class DorehMali : EntityObject
	{
		private int _ID = default(int);
		private string _Onvan = default(string);
		private DateTime? _TarikhShoro = default(DateTime?);
		private DateTime? _TarikhPayan = default(DateTime?);
		/// <summary>
		/// False marks a closed period and true an open one; null passes the first status check of
		/// both ClosingAvailable and OpeningAvailable.
		/// </summary>
		private bool? _Vaziyat = default(bool?);
		/// <summary>
		/// Both periods are confirmed before any stock document is built, and the stock carry-over
		/// runs before the opening balances.
		/// </summary>
		public static void ClosingDorehMali(DorehMali dorehMaliGhabli, DorehMali dorehMaliJadid)
		{
			// Reloads the previous period through the context by ID so the status change is made
			// on the loaded entity; First throws if no period has that ID.
			DorehMali doreh = ForooshgahContext.DorehMali.First(doreh1 => doreh1.ID == dorehMaliGhabli.ID);
			doreh.Vaziyat = false;
			doreh.Confirm();
			dorehMaliJadid.Confirm();
			const int step = 200;
			int batchCount = 0;
			// Handles each warehouse on its own, restarting the goods ID range at 0, and skips
			// warehouses with no stock rows.
			ForooshgahContext.Anbar.ToList().ForEach(anbar =>
			{
				int fromKalaID = 0;
				List<MojoodiAnbar> mojoodiAnbarList = ForooshgahContext.MojoodiAnbar.Where(mojoodiAnbar => mojoodiAnbar.AnbarID == anbar.ID).ToList();
				if (mojoodiAnbarList.Count == 0)
					return;
				// Stock is carried over in batches of 200 goods IDs, one opening stock document
				// per batch. The batch count is taken from the highest goods ID among the stock rows. For
				// example, a maximum ID of 450 gives batchCount 3, and the loop covers ranges
				// (0,200], (200,400], (400,600] and onward.
				int maxKalaID = mojoodiAnbarList.Max(mojoodiAnbar => mojoodiAnbar.Kala.ID);
				batchCount = maxKalaID / step + 1;
				// Runs batchCount + 2 times, so with a maximum ID of 450 it covers five ranges, up
				// to (800,1000]; ranges with no stock add no rows.
				for (int i = 0; i <= batchCount + 1; i++)
				{
					SanadAnbar eftetahiyeh = new SanadAnbar();
					eftetahiyeh.AfterCreation();
					// SingleOrDefault gives null when no document type has this code and throws
					// when more than one does.
					eftetahiyeh.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.SingleOrDefault(noeSanadAnbar => noeSanadAnbar.Code == "EftetahiyehAnbar");
					eftetahiyeh.Anbar = anbar;
					mojoodiAnbarList.Where(list => list.KalaID > fromKalaID && list.KalaID <= fromKalaID + step).ForEach(mojoodiAnbar =>
					{
						// Loads the goods entity again by ID for each stock row, so each row costs
						// one query.
						RadifSanadKala radif = new RadifSanadKala
						{
							Kala = ForooshgahContext.Kala.SingleOrDefault(kala1 => kala1.ID == mojoodiAnbar.KalaID),
							Meghdar = mojoodiAnbar.Mojoodi
						};
						eftetahiyeh.Radifha.Add(radif);
					});
					// Only batches that received at least one row are confirmed, so empty ranges
					// leave no document behind.
					if (eftetahiyeh.Radifha.Count() != 0)
						eftetahiyeh.Confirm();
					fromKalaID += step;
				}
			});
			// Each opening balance call gets the closed period and the new one.
			AvvalDorehHesabBanki.CreatingAvvalDorehHesabBanki(doreh, dorehMaliJadid);
			AvvalDorehTarafHesab.CreatingAvvalDorehTarafHesab(doreh, dorehMaliJadid, null);
			AvvalDorehSandoogh.CreatingAvvalDorehSandoogh(doreh, dorehMaliJadid);
			// Both updates read the active period from the context after the closing steps above.
			UpdateDorehMaliJari();
			UpdateDorehMaliFaal();
		}

		/// <summary>
		/// Sets each user's current period setting to the ID of the first active period;
		/// FirstOrDefault returning null would make the .ID access throw.
		/// </summary>
		private static void UpdateDorehMaliJari()
		{
			using (SessionHandler handler = new SessionHandler(false))
			{
				List<User> users = handler.Session.Query<User>().ToList();
				int dorehMaliJari = ForooshgahContext.DorehMaliFaal.FirstOrDefault().ID;
				users.ForEach(user =>
				{
					// The settings object is taken from the context for each user, and its current
					// period is overwritten before it is saved under that user.
					DorehMaliUserSettings userSettings = ForooshgahContext.DorehMaliUserSettings;
					userSettings.DorehMaliJari = dorehMaliJari;
					handler.Session.SaveUserSettings(userSettings, user);
				});
				handler.Session.Flush();
			}
		}

		/// <summary>
		/// Writes the first active period's ID into the shared states and flushes it in its own
		/// session.
		/// </summary>
		private static void UpdateDorehMaliFaal()
		{
			using (SessionHandler handler = new SessionHandler(false))
			{
				MaliStates states = ForooshgahContext.MaliStates;
				states.DorehMaliFaal = ForooshgahContext.DorehMaliFaal.FirstOrDefault().ID;
				handler.Session.SaveStates(states);
				handler.Session.Flush();
			}
		}

		/// <summary>
		/// Gate to call before closing: it rejects a period that is already closed.
		/// </summary>
		public virtual void ClosingAvailable()
		{
			if (Vaziyat == false)
				throw new ApplicationException("دوره مالی قبلا بسته شده است.");
			// The cashier settlement check only runs when this setting is true.
			if (ForooshgahContext.OmoomiSettings.BastanSandooghGhablAzBastanDorehMali == true)
				if (!AllInSanadHesabSandooghdar())
					throw new ApplicationException("امکان بستن دوره مالی وجود ندارد، همه اسناد در تسویه حساب صندوقدار شرکت نکرده اند.");
		}

		/// <summary>
		/// Reopening is allowed only if this period is not open, the period after it is open, and
		/// that next period holds only opening stock documents.
		/// </summary>
		public virtual void OpeningAvailable()
		{
			if (Vaziyat == true)
				throw new ApplicationException("دوره مالی قبلا باز شده است.");
			if (!IsLastClosedDorehMali())
				throw new ApplicationException("فقط آخرین سالی مالی بسته شده قابل باز کردن است.");
			if (!NextDorehMaliHasSanad())
				throw new ApplicationException("دوره مالی فعلی دارای سند می باشد و قابل حذف نیست.");
		}

		/// <summary>
		/// Walks all periods in ID order and returns the one right after this one. For IDs 1, 3, 7
		/// and this ID 3 it returns 7; it returns null when this is the last ID or is not found.
		/// </summary>
		private DorehMali GetNextDorehMali()
		{
			IQueryable<DorehMali> dorehs = from d in ForooshgahContext.DorehMali
											orderby d.ID
											select d;
			DorehMali nextDorehMali = null;
			bool end = false;

			foreach (DorehMali doreh in dorehs)
			{
				if (end == true)
				{
					nextDorehMali = doreh;
					break;
				}

				if (doreh.ID == ID)
					end = true;
			}

			return nextDorehMali;
		}

		/// <summary>
		/// True only when a following period exists and it is open.
		/// </summary>
		private bool IsLastClosedDorehMali()
		{
			DorehMali nextDorehMali = GetNextDorehMali();
			if (nextDorehMali != null && nextDorehMali.Vaziyat == true)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Counts the next period's documents, leaving out warehouse documents whose type code is
		/// the opening stock code, and returns true when the count is zero. It reads
		/// nextDorehMali.ID, so a following period must exist.
		/// </summary>
		private bool NextDorehMaliHasSanad()
		{
			DorehMali nextDorehMali = GetNextDorehMali();
			int count = (from sanad in ForooshgahContext.Sanad
						 where sanad.DorehMaliID == nextDorehMali.ID
						 && ((sanad.NoeSanad != Forooshgah.NoeSanad.SanadAnbar)
						 || (sanad.NoeSanad == Forooshgah.NoeSanad.SanadAnbar && ((SanadAnbar)sanad).NoeSanadAnbar.Code != "EftetahiyehAnbar"))
						 select sanad).Count();
			if (count != 0)
				return false;
			return true;
		}

		/// <summary>
		/// Finds saved or deleted documents dated within this period's start and end that have no
		/// cashier settlement and are not of the listed excluded types or kinds; returns true when
		/// there are none.
		/// </summary>
		private bool AllInSanadHesabSandooghdar()
		{
			List<Sanad> sanadha = (from sanad in ForooshgahContext.SanadWithoutFetch where sanad.State == EntityState.Saved || sanad.State == EntityState.Deleted
								   where sanad.SanadHesabSandooghdar == null
										&& sanad.Type != "SanadMaliat" && sanad.Type != "SanadHesabSandooghdar" && sanad.Type != "SanadAnbar"
										&& sanad.NoeSanad != Forooshgah.NoeSanad.SandooghBeBank && sanad.NoeSanad != Forooshgah.NoeSanad.SanadHazineh
										&& sanad.NoeSanad != Forooshgah.NoeSanad.BankBeSandoogh && sanad.NoeSanad != Forooshgah.NoeSanad.SanadEnteghali
										&& sanad.NoeSanad != Forooshgah.NoeSanad.SanadDaramad && sanad.NoeSanad != Forooshgah.NoeSanad.HesabBeHesab
										&& sanad.NoeSanad != Forooshgah.NoeSanad.SharjSandoogh
										&& sanad.Tarikh >= TarikhShoro && sanad.Tarikh <= TarikhPayan
								   select sanad).ToList();
			if (sanadha.Count != 0)
				return false;
			return true;
		}

		/// <summary>
		/// Deletes opening goods, bank, party and cash box records and every document of the active
		/// period before deleting that period, then marks this period open and refreshes the user
		/// and shared settings.
		/// </summary>
		public virtual void OpeningDorehMali()
		{
			DorehMali dorehMaliFaal = ForooshgahContext.DorehMaliFaal.FirstOrDefault();
			foreach (AvvalDorehKala avalDoreh in ForooshgahContext.AvvalDorehKala.Where(avalDoreh => avalDoreh.DorehMali.ID == dorehMaliFaal.ID))
			{
				avalDoreh.Delete();
			}
			foreach (AvvalDorehHesabBanki avalDoreh in ForooshgahContext.AvvalDorehHesabBanki.Where(avalDoreh => avalDoreh.DorehMali.ID == dorehMaliFaal.ID))
			{
				avalDoreh.Delete();
			}
			foreach (AvvalDorehTarafHesab avalDoreh in ForooshgahContext.AvvalDorehTarafHesab.Where(avalDoreh => avalDoreh.DorehMali.ID == dorehMaliFaal.ID))
			{
				avalDoreh.Delete();
			}
			foreach (AvvalDorehSandoogh avalDoreh in ForooshgahContext.AvvalDorehSandoogh.Where(avalDoreh => avalDoreh.DorehMali.ID == dorehMaliFaal.ID))
			{
				avalDoreh.Delete();
			}
			foreach (Sanad sanad in ForooshgahContext.Sanad.Where(sanad => sanad.DorehMaliID == dorehMaliFaal.ID))
			{
				sanad.Delete();
			}
			dorehMaliFaal.Delete();
			// Reloads this period by its ID through the context and sets the open flag on the
			// loaded entity.
			DorehMali doreh = ForooshgahContext.DorehMali.First(doreh1 => doreh1.ID == ID);
			doreh.Vaziyat = true;
			doreh.Confirm();
			UpdateDorehMaliJari();
			UpdateDorehMaliFaal();
		}

		[EntityPropertyInfo(Name="ID", Identifier=true)]
		[System.ComponentModel.DataAnnotations.Required]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
		public override int ID
		{
			get
			{
				return _ID;
			}

			set
			{
				// The old value is kept so the change notification can report both values.
				object oldValue = _ID;
				this._ID = value;
				this.OnPropertyChanged("ID", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name="Onvan")]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual string Onvan
		{
			get
			{
				return _Onvan;
			}

			set
			{
				object oldValue = _Onvan;
				this._Onvan = value;
				// Validation runs after the assignment and before the change notification.
				Validate_String("Onvan", Onvan);
				this.OnPropertyChanged("Onvan", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name="TarikhShoro")]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual DateTime? TarikhShoro
		{
			get
			{
				return _TarikhShoro;
			}

			set
			{
				object oldValue = _TarikhShoro;
				this._TarikhShoro = value;
				Validate_DateTime("TarikhShoro", TarikhShoro);
				this.OnPropertyChanged("TarikhShoro", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name="TarikhPayan")]
		[System.ComponentModel.DataAnnotations.Required]
		public virtual DateTime? TarikhPayan
		{
			get
			{
				return _TarikhPayan;
			}

			set
			{
				object oldValue = _TarikhPayan;
				this._TarikhPayan = value;
				Validate_DateTime("TarikhPayan", TarikhPayan);
				this.OnPropertyChanged("TarikhPayan", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name="Vaziyat")]
		public virtual bool? Vaziyat
		{
			get
			{
				return _Vaziyat;
			}

			set
			{
				object oldValue = _Vaziyat;
				this._Vaziyat = value;
				this.OnPropertyChanged("Vaziyat", oldValue, value);
			}
		}

		/// <summary>
		/// Availability flags only report whether a value is set; they do not check it.
		/// </summary>
		public virtual bool OnvanAvailable
		{
			get
			{
				return (this.Onvan != null);
			}
		}

		public virtual bool TarikhShoroAvailable
		{
			get
			{
				return (this.TarikhShoro.HasValue);
			}
		}

		public virtual bool TarikhPayanAvailable
		{
			get
			{
				return (this.TarikhPayan.HasValue);
			}
		}

		public virtual bool VaziyatAvailable
		{
			get
			{
				return (this.Vaziyat.HasValue);
			}
		}

		public override string Identifier
		{
			get
			{
				return this.ID.ToString();
			}
		}

		public override void Validate()
		{
			Validate_String("Onvan", Onvan);
			Validate_DateTime("TarikhShoro", TarikhShoro);
			Validate_DateTime("TarikhPayan", TarikhPayan);
			base.Validate();
		}

		/// <summary>
		/// Uses DefaultDate, when present, for both dates, so the end date is not before the start
		/// date.
		/// </summary>
		public DorehMali()
		{
			if (DefaultDate.HasValue)
			{
				this.TarikhShoro = DefaultDate;
				this.TarikhPayan = DefaultDate;
			}
		}

		public override void CustomValidate()
		{
			base.CustomValidate();
			if (IsValid)
			{
				// Sets the error when the end date is before the start date and clears it
				// otherwise; a null date makes the comparison false, so no error is set.
				SetPropertyError("TarikhPayan", (TarikhPayan < TarikhShoro) ? "تاریخ پایان نمی تواند قبل از تاریخ شروع باشد." : null);
			}
		}
	}
}
