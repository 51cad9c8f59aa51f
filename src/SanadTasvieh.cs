/*
 * Settles invoices against one document: each row (RadifSanadTasvieh) points to an invoice in
 * Factor and carries the amount settled against it in MablaghTasviehAinFactor. Whenever Radifha
 * changes, CalculateProperties nets the row amounts by invoice type and state into
 * MablaghDastoorDaryaftPardakht and ShouldCreateDaryaft. On confirmation, each row's amount is
 * added to its invoice, which then gets a new balance and settlement status, and a linked Sefaresh
 * may be updated too. The Daryaft and Pardakht commands create a linked document and store it in
 * SanadDaryaft or SanadPardakht, whose setters keep the matching ID columns in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Commons.Foundation;
using Commons.Reactive;
using Mercury.Framework;
using Mercury.Json;
using Expression = System.Linq.Expressions.Expression;

namespace Forooshgah
{
	[EntityInfo(Name = "SanadTasvieh")]
	public class SanadTasvieh : SanadVojooh
	{

		/// <summary>
		/// Backing field, written only through the property setter so that a change notification
		/// always fires.
		/// </summary>
		private decimal _MablaghDastoorDaryaftPardakht;


		/// <summary>
		/// Not persisted; CalculateMablaghDastoorDaryaftPardakht sets it to true only when the
		/// signed net amount is above zero.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public virtual bool ShouldCreateDaryaft {get;set;}

		/// <summary>
		/// Runs a new query on every read, matching either linked document ID, so it returns zero,
		/// one or two items.
		/// </summary>
		public virtual List<SanadDaryaftPardakht> AsnadDaryaftPardakht => ForooshgahContext.SanadDaryaftPardakht.Where(sanadDaryaftPardakht => sanadDaryaftPardakht.ID == SanadDaryaftID || sanadDaryaftPardakht.ID == SanadPardakhtID).ToList();

		public override void AfterCreation()
		{
			base.AfterCreation();

			// TarafAval is taken from ForooshgahContext.LoggedInSandooghdar at the moment of
			// creation.
			NoeSanad = Forooshgah.NoeSanad.SanadTasvieh;
			TarafAval = ForooshgahContext.LoggedInSandooghdar;
		}

		public override void AfterConfirm()
		{
			base.AfterConfirm();

			// Once ConfirmDate is set, DaryaftAvailable returns false.
			ConfirmDate = MercuryContext.CurrentDate;

			// Rows with no invoice or a zero amount are skipped; each updated invoice is reported
			// through OnRelatedEntityChanged.
			Radifha.ToList().ForEach(radifTasvieh =>
			{
				if (radifTasvieh.Factor != null)
					if (radifTasvieh.MablaghTasviehAinFactor != 0)
					{
						var SanadKala = UpdateFactorTasviehProperties(radifTasvieh);
						OnRelatedEntityChanged(SanadKala);
					}
			});
		}
		/// <summary>
		/// Evicts every row's invoice, of any type, from the session of a new SessionHandler, which
		/// is disposed after the loop.
		/// </summary>
		public virtual void EvictFactorForoosh()
		{
			using (var sessionHandler = new SessionHandler())
			{
				foreach (var radifTasvieh in Radifha)
				{
					if (radifTasvieh.Factor != null)
					{
						sessionHandler.Session.Evict(radifTasvieh.Factor);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the row's amount to the invoice's running MablaghTasvieh, then derives status and
		/// balance. DisableCalculateProperties stays true while the several fields change, so the
		/// invoice does not recalculate halfway through.
		/// </summary>
		private static SanadKala UpdateFactorTasviehProperties(RadifSanadTasvieh radifTasvieh)
		{	
			var SanadKala = radifTasvieh.Factor;
			
			SanadKala.DisableCalculateProperties = true;
			
			SanadKala.MablaghTasvieh = SanadKala.MablaghTasvieh + radifTasvieh.MablaghTasviehAinFactor;

			// The exact type is compared, so a subclass of Sefaresh does not match here.
			if (SanadKala.GetType() == typeof(Sefaresh))
			{
				if (SanadKala.MablaghTasvieh != 0)
					((Sefaresh)SanadKala).AkharinVazeyatSefaresh = VazeyatSefaresh.PishDaryaftShodeh;
			}

			// A FactorForoosh also counts its order settlement and late penalty. Example: SarJam
			// 1000, MablaghTasvieh 600, MablaghTasviehSefaresh 300 and JarimehDirkard 100 give
			// 1000 >= 1000, so it is settled. Other types compare MablaghTasvieh alone. Status is
			// only ever raised here, never reset.
			if ((SanadKala.MablaghTasvieh + (SanadKala.GetType() == typeof(FactorForoosh) ? ((FactorForoosh)SanadKala).MablaghTasviehSefaresh + ((SanadForoosh)SanadKala).JarimehDirkard : 0)) >= SanadKala.SarJam)
			{
				SanadKala.VazeyatTasvieh = VazeyatTasvieh.TasviehShodeh;
				SanadKala.TarikhTasvieh = MercuryContext.CurrentDate;
			}

			// For an invoice in PersistentUpdated state the balance is taken from its previous
			// total, not the current one. Example: SarJamGhabli 1000, settled 400 gives Mandeh
			// 600. A sale invoice's order settlement and late penalty are taken off too, as above.
			SanadKala.Mandeh = (SanadKala.State == EntityState.PersistentUpdated? SanadKala.SarJamGhabli - SanadKala.MablaghTasvieh : SanadKala.SarJam - SanadKala.MablaghTasvieh)
				- (SanadKala.GetType() == typeof(FactorForoosh) ? ((FactorForoosh)SanadKala).MablaghTasviehSefaresh + ((SanadForoosh)SanadKala).JarimehDirkard : 0);

			// Runs only with persistence on, and only for a FactorForoosh that has a nonzero
			// ShomarehSefareshMarja. If no Sefaresh has that ID, nothing changes. SingleOrDefault
			// throws if more than one Sefaresh does.
			if (MercuryContext.Persistence)
			{	
				if (SanadKala.GetType() == typeof(FactorForoosh) && ((FactorForoosh)SanadKala).ShomarehSefareshMarja != 0 &&
					SanadKala.VazeyatTasvieh == VazeyatTasvieh.TasviehShodeh)
				{
					var sefaresh = ForooshgahContext.Sefaresh.SingleOrDefault(s => s.ID == ((FactorForoosh)SanadKala).ShomarehSefareshMarja);

					if (sefaresh != null)
					{
						sefaresh.AkharinVazeyatSefaresh = VazeyatSefaresh.TasviehShodeh;
						sefaresh.VazeyatTasvieh = VazeyatTasvieh.TasviehShodeh;
						sefaresh.Save();
					}
				}
				else if (SanadKala.GetType() == typeof(FactorForoosh) && ((FactorForoosh)SanadKala).ShomarehSefareshMarja != 0 &&
				         SanadKala.VazeyatTasvieh == VazeyatTasvieh.TasviehNashodeh)
				{
					var sefaresh = ForooshgahContext.Sefaresh.SingleOrDefault(s => s.ID == ((FactorForoosh)SanadKala).ShomarehSefareshMarja);

					if (sefaresh != null)
					{
						sefaresh.AkharinVazeyatSefaresh = VazeyatSefaresh.FactorShodeh;
						sefaresh.Save();
					}
				}
			}


			// Turned back on only after the order has been saved, just before the invoice is
			// returned.
			SanadKala.DisableCalculateProperties = false;
			
			return SanadKala;
		}

		/// <summary>
		/// Each document type keeps its own last-number counter in SanadStates.
		/// </summary>
		public override int GetAkharinShomareh(SanadStates sanadStates)
		{
			return sanadStates.AkharinShomarehSanadTasvieh;
		}

		public override void SetAkharinShomareh(SanadStates sanadStates, int value)
		{
			sanadStates.AkharinShomarehSanadTasvieh = value;
		}

		/// <summary>
		/// Links the new Daryaft both ways, then runs Validate. If validation throws, SanadDaryaft
		/// and SanadDaryaftID are already set.
		/// </summary>
		[Command(CommandContext.Persistence, ReactiveEnabled = true)]
		public virtual Daryaft Daryaft()
		{
			var sanad = new Daryaft();
			sanad.AfterCreation();
			sanad.NoeSanad = Forooshgah.NoeSanad.Daryaft;
			sanad.TarafMoghabel = TarafMoghabel;
			sanad.SanadTasvieh = this;

			SanadDaryaft = sanad;
			Validate();

			return sanad;
		}

		/// <summary>
		/// True only before confirmation, with at least one row, and only if the first row has an
		/// invoice. Later rows are not checked.
		/// </summary>
		public virtual bool DaryaftAvailable()
		{
			if (ConfirmDate == null && Radifha.Count != 0 && Radifha.First().Factor != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same as Daryaft, but this one also copies TarafAval onto the new document.
		/// </summary>
		[Command(CommandContext.Persistence, ReactiveEnabled = true)]
		public virtual Pardakht Pardakht()
		{
			var sanad = new Pardakht();
			sanad.AfterCreation();
			sanad.NoeSanad = Forooshgah.NoeSanad.Pardakht;
			sanad.TarafMoghabel = TarafMoghabel;
			sanad.TarafAval = TarafAval;
			sanad.SanadTasvieh = this;
			
			SanadPardakht = sanad;
			Validate();

			return sanad;
		}
		/// <summary>
		/// Each invoice type is summed twice: once over invoices in state Unchanged, Modified or
		/// null, and once over invoices in PersistentUpdated, and the second sum takes the opposite
		/// sign. Rows in any other state, or of any other type, are left out.
		/// </summary>
		private void CalculateMablaghDastoorDaryaftPardakht()
		{
			var jamMablaghTasviehForoosh = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(FactorForoosh))
				.Where(radif => radif.Factor.State == EntityState.Unchanged || radif.Factor.State == EntityState.Modified || radif.Factor.State == null)
				.Sum(r => r.MablaghTasviehAinFactor);

			var jamMablaghTasviehForooshUpdated = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(FactorForoosh))
				.Where(radif => radif.Factor.State == EntityState.PersistentUpdated)
				.Sum(r => r.MablaghTasviehAinFactor);

			var jamMablaghTasviehBargashtAzForosh = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(BargashtAzForoosh))
				.Where(radif => radif.Factor.State == EntityState.Unchanged || radif.Factor.State == EntityState.Modified || radif.Factor.State == null)
				.Sum(r => r.MablaghTasviehAinFactor);

			var jamMablaghTasviehBargashtAzForooshUpdated = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(BargashtAzForoosh))
				.Where(radif => radif.Factor.State == EntityState.PersistentUpdated)
				.Sum(r => r.MablaghTasviehAinFactor);



			var jamMablaghTasviehKharid = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(FactorKharid))
				.Where(radif => radif.Factor.State == EntityState.Unchanged || radif.Factor.State == EntityState.Modified || radif.Factor.State == null)
				.Sum(r => r.MablaghTasviehAinFactor);

			var jamMablaghTasviehKharidUpdated = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(FactorKharid))
				.Where(radif => radif.Factor.State == EntityState.PersistentUpdated)
				.Sum(r => r.MablaghTasviehAinFactor);



			var jamMablaghTasviehOdatKharid = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(OdatKharid))
				.Where(radif => radif.Factor.State == EntityState.Unchanged || radif.Factor.State == EntityState.Modified || radif.Factor.State == null)
				.Sum(r => r.MablaghTasviehAinFactor);

			var jamMablaghTasviehOdatKharidUpdated = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(OdatKharid))
				.Where(radif => radif.Factor.State == EntityState.PersistentUpdated)
				.Sum(r => r.MablaghTasviehAinFactor);



			var jamMablaghTasviehSefaresh = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(Sefaresh))
				.Where(radif=>radif.Factor.State == EntityState.Unchanged || radif.Factor.State == EntityState.Modified || radif.Factor.State == null)
				.Sum(r => r.MablaghTasviehAinFactor); 

			var jamMablaghTasviehSefareshUpdated = Radifha.Where(radif => radif.Factor != null && radif.Factor.GetType() == typeof(Sefaresh))
				.Where(radif => radif.Factor.State == EntityState.PersistentUpdated)
				.Sum(r => r.MablaghTasviehAinFactor);



			// FactorForoosh, Sefaresh and OdatKharid count positive; BargashtAzForoosh and
			// FactorKharid count negative. Example: a sale of 500 and a purchase of 800 net to
			// -300.
			var mablaghDastoor = jamMablaghTasviehForoosh - jamMablaghTasviehForooshUpdated + jamMablaghTasviehSefaresh - jamMablaghTasviehSefareshUpdated - jamMablaghTasviehBargashtAzForosh + jamMablaghTasviehBargashtAzForooshUpdated - jamMablaghTasviehKharid + jamMablaghTasviehKharidUpdated + jamMablaghTasviehOdatKharid - jamMablaghTasviehOdatKharidUpdated;

			// Example -300 gives false with an amount of 300. A net of zero also gives false, with
			// an amount of 0.
			ShouldCreateDaryaft = mablaghDastoor > 0;

			MablaghDastoorDaryaftPardakht = Math.Abs(mablaghDastoor);
		}
		[EntityPropertyInfo(Name = "MablaghDastoorDaryaftPardakht")]
		public virtual decimal MablaghDastoorDaryaftPardakht
		{
			get
			{
				return _MablaghDastoorDaryaftPardakht;
			}
			set
			{
				decimal oldValue = _MablaghDastoorDaryaftPardakht;
				_MablaghDastoorDaryaftPardakht = value;
				OnPropertyChanged("MablaghDastoorDaryaftPardakht", oldValue, value);
			}
		}
    /// <summary>
    /// While EntityObject.ForeignKeyInsertUpdate is set, SanadDaryaftID is left as it was.
    /// Otherwise it follows the document's ID, or becomes null when the document is null.
    /// </summary>
    private Daryaft _SanadDaryaft;
		[EntityPropertyInfo(Name = "SanadDaryaft", ManyToOneColumns = "SanadDaryaftID")]
		public virtual Daryaft SanadDaryaft
		{
			get
			{
				return _SanadDaryaft;
			}
			set
			{
				object oldValue = _SanadDaryaft;
				_SanadDaryaft = value;			
				if (!EntityObject.ForeignKeyInsertUpdate)
				{
					if(_SanadDaryaft != null)
						SanadDaryaftID = _SanadDaryaft.ID;
					else
						SanadDaryaftID = null;
				}
				OnPropertyChanged("SanadDaryaft", oldValue, value);
			}
		}
    /// <summary>
    /// Mirrors SanadDaryaft, but for SanadPardakht and SanadPardakhtID.
    /// </summary>
    private Pardakht _SanadPardakht;
		[EntityPropertyInfo(Name = "SanadPardakht", ManyToOneColumns = "SanadPardakhtID")]
		public virtual Pardakht SanadPardakht
		{
			get
			{
				return _SanadPardakht;
			}
			set
			{
				object oldValue = _SanadPardakht;
				_SanadPardakht = value;			
				if (!EntityObject.ForeignKeyInsertUpdate)
				{
					if(_SanadPardakht != null)
						SanadPardakhtID = _SanadPardakht.ID;
					else
						SanadPardakhtID = null;
				}
				OnPropertyChanged("SanadPardakht", oldValue, value);
			}
		}
    /// <summary>
    /// Nullable and false by default; GeneratedAvailable is true unless it is null.
    /// </summary>
    private bool? _Generated = false;
		[EntityPropertyInfo(Name = "Generated")]
		[DefaultValue(false)]
		public virtual bool? Generated
		{
			get
			{
				return _Generated;
			}
			set
			{
				bool? oldValue = _Generated;
				_Generated = value;
				OnPropertyChanged("Generated", oldValue, value);
			}
		}
		[EntityPropertyInfo(Name = "SanadDaryaftID", IsForeignKeyProperty = true)]
		public virtual int? SanadDaryaftID {get; set;}
		[EntityPropertyInfo(Name = "SanadPardakhtID", IsForeignKeyProperty = true)]
		public virtual int? SanadPardakhtID {get; set;}
		/// <summary>
		/// Typed view of the base rows, built on first read. The setter throws once the field is
		/// filled, so it must be called before any read.
		/// </summary>
		private EList<RadifSanadTasvieh> _Radifha;
		public virtual EList<RadifSanadTasvieh> Radifha { 
			get
			{
				if (_Radifha == null)
					_Radifha = base.Radifha.Cast<RadifSanadTasvieh>(true);
				return _Radifha;
			}
			set
			{
				if (_Radifha != null)
					throw new ApplicationException("This property isn't updatable after initialization");

				_Radifha = value;	
				// The base collection is replaced with a RadifSanadVojooh view of the new list,
				// and change listeners are told.
				base.Radifha = _Radifha.OfType<RadifSanadVojooh>(false);
				OnCollectionChanged("Radifha", Radifha);
			}
		}
		/// <summary>
		/// Each Available flag reports whether its value is nonzero or non-null.
		/// </summary>
		public virtual bool MablaghDastoorDaryaftPardakhtAvailable
		{
			get {return MablaghDastoorDaryaftPardakht!=0;}
		}
		public virtual bool SanadDaryaftAvailable
		{
			get {return SanadDaryaft!=null;}
		}
		public virtual bool SanadPardakhtAvailable
		{
			get {return SanadPardakht!=null;}
		}
		public virtual bool GeneratedAvailable
		{
			get {return Generated!=null;}
		}
		public SanadTasvieh() 
		{
		}
		/// <summary>
		/// The base calculation runs first; only a change named Radifha recomputes the net amount.
		/// </summary>
		protected override void CalculateProperties(string changedPropertyName)
		{
			base.CalculateProperties(changedPropertyName);

			if (changedPropertyName == "Radifha")
				CalculateMablaghDastoorDaryaftPardakht();

		}
		/// <summary>
		/// Association paths for the FetchPath attribute: the rows, both parties, each row's
		/// invoice, and the Kala of that invoice's rows. The new keyword hides the base's static
		/// method.
		/// </summary>
		[FetchPath]
		new public static List<string> GetFetchPath()
		{
			return new List<string> 
			{
"PersistentRadifha", "TarafAval", "TarafMoghabel", "PersistentRadifha.Factor", "PersistentRadifha.Factor.PersistentRadifha.Kala"
			};
		}

		public override void Validate()
		{
			// Base validation runs first, so its errors come before the row checks.
			base.Validate();

			// All rows must refer to invoices whose runtime types share one base type name. The
			// check reads Factor only on rows that have an invoice; rows without one are skipped.
			if (Radifha.Count != 0 && Radifha.Where(radifTasvieh => radifTasvieh.Factor != null).Distinct(KeyEqualityComparer<RadifSanadTasvieh>.CompareBy(radifTasvieh=>radifTasvieh.Factor.GetType().BaseType.Name)).Count() > 1)
				throw new ValidationException("تمامی اسناد باید از یک نوع باشند");

			// Duplicates are found by invoice ID. Example: invoices 5, 7 and 5 give 2 distinct
			// against 3 rows, so it throws.
			var RadifhaDistinct = Radifha.Where(radifTasvieh => radifTasvieh.Factor != null).Distinct(KeyEqualityComparer<RadifSanadTasvieh>.CompareBy(radifTasvieh=>radifTasvieh.Factor.ID.ToString())).ToList();

			if (RadifhaDistinct.Count != Radifha.Count(radifTasvieh => radifTasvieh.Factor != null))
				throw new ValidationException("سند تکراری وجود دارد");
		}
	}
}
