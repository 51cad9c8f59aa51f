/*
 * Models a receipt document and its cheque line. When a receipt is confirmed, it first confirms
 * its attached settlement document. For an income-type receipt it then builds and confirms a
 * mirrored payment. For any other receipt with automatic settlement on, it settles the
 * counterparty's open sale invoices instead. Last, it moves received cheques to the till. The
 * cheque line sets the cheque's direction when it is attached to a document and keeps its own
 * amount and numbers in step with the cheque. Both types read shared state from ForooshgahContext
 * and MercuryContext.
 */
using System;
using System.Linq;
using System.Data; 
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic; 
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury;
using Mercury.Json;
using Mercury.Framework;
using Commons.Foundation;
using Commons.Database;
using Commons.Reactive;
namespace Forooshgah
{
	[Mercury.Framework.EntityInfo(Name="Daryaft")]
	public class Daryaft : Forooshgah.SanadDaryaftPardakht
	{
		#region Properties
		/// <summary>
		/// Like the next two flags, this is marked NotMapped. AfterCreation fills the first two
		/// from the settings, and AfterConfirm reads KasrAzTalabAutomatically to decide whether
		/// invoices are settled.
		/// </summary>
		[NotMapped]
		public virtual bool EzafehVariziPardakhtShavad
		{
			get;
			set;
		}
		
		[NotMapped]
		public virtual bool KasrAzTalabAutomatically
		{
			get;
			set;
		}		

		[NotMapped]
		public virtual bool GeneratedBecauseOfEzafehPardakhti
		{
			get;
			set;
		}
		#endregion

		#region Methods
		public override void AfterCreation()
		{
			// The base setup runs first, so the document kind and flags set below are the values
			// that remain.
			base.AfterCreation();
			this.NoeSanad = Forooshgah.NoeSanad.Daryaft;
			// A new receipt starts with the settings of the same names; the user may change them on the form.
			this.KasrAzTalabAutomatically = ForooshgahContext.SanadSettings.KasrAzTalabAutomatically == true;
			this.EzafehVariziPardakhtShavad = ForooshgahContext.SanadSettings.EzafehVariziPardakhtShavad == true;
		}
		
		/// <summary>
		/// Runs after the base confirmation. The order matters: the attached settlement is
		/// confirmed before its invoice IDs are gathered, and the cheque states are updated after
		/// settling.
		/// </summary>
		public override void AfterConfirm()
		{
			base.AfterConfirm();
			if(this.SanadTasvieh != null)
				((SanadTasvieh)this.SanadTasvieh).Confirm();
				
			// A receipt from a customer always settles invoices, whatever the flag was on the
			// form.
			if(this.NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari)
				KasrAzTalabAutomatically = true;
			
			// Income-type receipts never settle invoices, because this is an if/else-if. Instead
			// their lines are mirrored into a new confirmed payment document.
			if(this != null && this.NoeDaryaftPardakht != null && this.NoeDaryaftPardakht.DastehDaryaftPardakht.GoroohDaryaftPardakht == GoroohDaryaftPardakht.Daramad)
			{
				var sanadDaramad = CreatingSanadDaramad();
				sanadDaramad.Confirm();
			}
			else if(KasrAzTalabAutomatically)
			{
				// Collects the invoices that the attached settlement already covers, so the query
				// below does not settle them a second time.
				var factorList = new List<int>();
				
				if(this.SanadTasvieh != null)
					this.SanadTasvieh.Radifha.ForEach(delegate(RadifSanadTasvieh radifTasvieh){
						factorList.Add(radifTasvieh.Factor.ID);						
					});
				
				// Selects the counterparty's sale invoices with any remaining balance other than
				// zero, negative included.
				var list = ForooshgahContext.FactorForoosh.Where(foroosh => foroosh.MoshtariID == TarafMoghabelID).Where(foroosh => foroosh.Mandeh != 0).Where(foroosh => !factorList.Contains(foroosh.ID)).ToList();
				
				list.ForEach(delegate(FactorForoosh foroosh) {
					// When the receipt carries a goods document, each invoice line whose goods
					// share an ID with a line of that document gets that document's goods object.
					// The old object is evicted from the session first, so only one object with
					// that ID stays attached.
					if(this.SanadKala != null)
					{
						using(var session = new Mercury.Framework.SessionHandler())
						{
							foreach(RadifFactorForoosh rf in foroosh.Radifha)
							{
								foreach(RadifSanadKala r in this.SanadKala.Radifha)
								{
									if(rf.Kala.ID == r.Kala.ID)
									{
										session.Session.Evict(rf.Kala);
										
										rf.Kala = r.Kala;
									}
								}
							}
						}
					}
					
					// Settles the smaller of the invoice balance and this receipt's remaining
					// amount. For example, an invoice with 300 left against a receipt with 500
					// left gives a settlement of 300.
					decimal mandeh = foroosh.Mandeh <= Mandeh ? foroosh.Mandeh : Mandeh;
					
					// A zero amount creates no settlement document.
					if (mandeh != decimal.Zero )
					{
						var sanadTasvieh = CreateSanadTasvieh(mandeh, foroosh, Sandooghdar, foroosh.Moshtari);
						
						// Flags the settlement as made by this process rather than entered by a
						// user.
						sanadTasvieh.Generated = true;
						sanadTasvieh.Confirm();
					}
				});
			}
			
			// Only cheque lines are touched here. Lines of other kinds need no state change on
			// confirm.
			Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radifPardakht) {
				if(radifPardakht.NoeVajh == NoeVajh.Chek)
				{
					// IsDaryafti is nullable, so only an explicit false takes this branch. It
					// matches a cheque marked as not received on a plain receipt, which is only
					// announced as changed. A null value falls to the next branch.
					if(this.NoeSanad == Forooshgah.NoeSanad.Daryaft && ((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti == false)
					{
						OnRelatedEntityChanged(((DaryaftPardakhtChek)radifPardakht).Chek);
					}
					else if(this.NoeSanad == Forooshgah.NoeSanad.Daryaft || this.NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer)
					{
						((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.NazdSandoogh;
						((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
						
						OnRelatedEntityChanged(((DaryaftPardakhtChek)radifPardakht).Chek);
					}
				}
			});
				
			// Releases the sale invoices that the settlement loaded.
			if(this.SanadTasvieh != null)
				this.SanadTasvieh.EvictFactorForoosh();
		}
		
		/// <summary>
		/// Builds an unconfirmed payment document of the income kind. Its parties are the reverse
		/// of this receipt's, and it holds one mirrored line for each line here.
		/// </summary>
		private Pardakht CreatingSanadDaramad()
		{
			var sanadDaramad = new Pardakht();
			
			// The object is made with new, so its defaults are applied here before NoeSanad and
			// the parties are overwritten.
			sanadDaramad.AfterCreation();
			
			sanadDaramad.NoeSanad = Forooshgah.NoeSanad.SanadDaramad;
			sanadDaramad.TarafMoghabel = this.TarafAval;
			sanadDaramad.TarafAval = this.TarafMoghabel;
			
			//ایجاد یک نمونه از ردیف های این سند برای سند جدید
			EList<RadifSanadDaryaftPardakht> local_Radifha = CreatingRadifSanadMoghabel();
			
			// Cleared so that the new document holds only the mirrored lines.
			sanadDaramad.Radifha.Clear();
			
			local_Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif){
				sanadDaramad.Radifha.Add(radif);
			});
			
			// Links the payment back to this receipt.
			sanadDaramad.DaryaftPardakhtMortabet = this;
			
			return sanadDaramad;
		}
		
		/// <summary>
		/// Builds one new line for each line of this receipt, choosing the line type from the
		/// source kind and the document kind. Each kind that can appear on a line needs a case
		/// here, because the copy step writes into the created target.
		/// </summary>
		private EList<RadifSanadDaryaftPardakht> CreatingRadifSanadMoghabel()
		{
			EList<RadifSanadDaryaftPardakht> localRadifha = new EList<RadifSanadDaryaftPardakht>();
			
			this.Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif){
				RadifSanadDaryaftPardakht radifPardakht = null;
				
				switch(radif.NoeVajh)
				{
					case NoeVajh.DaryaftiKartKhan:
						// A new card line on the same card reader, as a cheque line keeps its cheque.
						radifPardakht = new DaryaftiKartKhan { KartKhan = radif.DaryaftiKartKhan.KartKhan };
					break;
					
					case NoeVajh.ElamiehVarizYaBardasht:
						// In bank-to-till and account-to-account transfers, a deposit or
						// withdrawal notice becomes a cash line on the mirror.
						if(this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh || this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab)
							radifPardakht = new Naghdi { NoeVajh = Forooshgah.NoeVajh.Naghdi };
						else
							radifPardakht = new ElamiehVarizYaBardasht();
						break;
						
					case Forooshgah.NoeVajh.Chek:
						// In an account-to-account transfer, a cheque becomes cash. Otherwise the
						// new line keeps the same cheque object.
						if(this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab)
							radifPardakht = new Naghdi { NoeVajh = Forooshgah.NoeVajh.Naghdi };
						else
							radifPardakht = new DaryaftPardakhtChek { Chek = radif.DaryaftPardakhtChek.Chek};
						break;
					
					case Forooshgah.NoeVajh.Naghdi:
						radifPardakht = new Naghdi { NoeVajh = Forooshgah.NoeVajh.Naghdi };
					break;
					
					case Forooshgah.NoeVajh.TakhfifNaghdi:
						radifPardakht = new Naghdi { NoeVajh = Forooshgah.NoeVajh.TakhfifNaghdi };
					break;
				}
				
				// The document type is passed along, but the copy reads only the two lines and
				// this document's kind.
				CopyRadifSanadDaryaftPardakhtInfo(this.GetType(), radif, ref radifPardakht);
				localRadifha.Add(radifPardakht);
			});
			
			return localRadifha;
		}
		
		/// <summary>
		/// Copies the line data from source to target. Amount, receipt-line link and date are
		/// always copied. For bank/till transfers only a notice's kind is changed to cash, and
		/// account, party and document number are not copied.
		/// </summary>
		private void CopyRadifSanadDaryaftPardakhtInfo(Type sanadType, RadifSanadDaryaftPardakht sourceRadif, ref RadifSanadDaryaftPardakht targetRadif)
		{
			if(this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh
			   || this.NoeSanad == Forooshgah.NoeSanad.SandooghBeBank)
			{
				if(sourceRadif.NoeVajh == NoeVajh.ElamiehVarizYaBardasht)
					targetRadif.NoeVajh = NoeVajh.Naghdi;
			}
			else
			{
				// A line the builder already typed (a transfer's cash line) keeps its kind.
				targetRadif.NoeVajh = targetRadif.NoeVajh ?? sourceRadif.NoeVajh;
				targetRadif.ShomarehHesabMa = sourceRadif.ShomarehHesabMa;
				targetRadif.TarafHesab = sourceRadif.TarafHesab;
				targetRadif.ShomarehMadrak =  sourceRadif.ShomarehMadrak;
			}
				targetRadif.Mablagh = sourceRadif.Mablagh;
			
			targetRadif.RadifResidVajh = sourceRadif.RadifResidVajh;
			
			targetRadif.TarikhDaryaftPardakht = sourceRadif.TarikhDaryaftPardakht;
			
			if(sourceRadif.NoeVajh == NoeVajh.Chek)
			{
				// A cheque line built by the switch shares the source's cheque object. So the
				// cheque fields are assigned to themselves, and only the amount and document
				// number taken from the source line actually change it. A cash target instead gets
				// the source's cheque-line reference.
				if(targetRadif is DaryaftPardakhtChek)
				{
					((DaryaftPardakhtChek)targetRadif).Chek.NoeChek = sourceRadif.DaryaftPardakhtChek.Chek.NoeChek;
					((DaryaftPardakhtChek)targetRadif).Chek.Bank = sourceRadif.DaryaftPardakhtChek.Chek.Bank;
					((DaryaftPardakhtChek)targetRadif).Chek.CodeShobeh = sourceRadif.DaryaftPardakhtChek.Chek.CodeShobeh;
					((DaryaftPardakhtChek)targetRadif).Chek.NamShobeh = sourceRadif.DaryaftPardakhtChek.Chek.NamShobeh;
					((DaryaftPardakhtChek)targetRadif).Chek.ShomarehHesabChek = sourceRadif.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
					((DaryaftPardakhtChek)targetRadif).Chek.SharhChek = sourceRadif.DaryaftPardakhtChek.Chek.SharhChek;
					((DaryaftPardakhtChek)targetRadif).Chek.PoshtNomreh = sourceRadif.DaryaftPardakhtChek.Chek.PoshtNomreh;
					((DaryaftPardakhtChek)targetRadif).Chek.AkharinVazeyatChek = sourceRadif.DaryaftPardakhtChek.Chek.AkharinVazeyatChek;
					((DaryaftPardakhtChek)targetRadif).Chek.Mablagh = sourceRadif.Mablagh;
					((DaryaftPardakhtChek)targetRadif).Chek.ShomarehMadrak = sourceRadif.ShomarehMadrak;
				}
				else
					targetRadif.DaryaftPardakhtChek = sourceRadif.DaryaftPardakhtChek ;
			}
			
			else if(sourceRadif.NoeVajh == NoeVajh.DaryaftiKartKhan)
			{
				// As with cheques, a card line built above shares the source's card reader, so
				// these fields keep their values.
				if(targetRadif is DaryaftiKartKhan)
				{
					((DaryaftiKartKhan)targetRadif).KartKhan.ShomarehPort = sourceRadif.DaryaftiKartKhan.KartKhan.ShomarehPort;
					((DaryaftiKartKhan)targetRadif).KartKhan.ShomarehTerminal = sourceRadif.DaryaftiKartKhan.KartKhan.ShomarehTerminal;
					((DaryaftiKartKhan)targetRadif).KartKhan.HesabBanki = sourceRadif.DaryaftiKartKhan.KartKhan.HesabBanki;
					((DaryaftiKartKhan)targetRadif).KartKhan.SerialDastgah = sourceRadif.DaryaftiKartKhan.KartKhan.SerialDastgah;
				}
				else
					targetRadif.DaryaftiKartKhan = sourceRadif.DaryaftiKartKhan;
			}
		}
		
		/// <summary>
		/// Receipts draw their numbers from their own counter in SanadStates. The setter below
		/// writes the same counter.
		/// </summary>
		public override int GetAkharinShomareh(SanadStates sanadStates)
		{
			return sanadStates.AkharinShomarehDaryaft;
		}
		
		public override void SetAkharinShomareh(SanadStates sanadStates, int value)
		{
			sanadStates.AkharinShomarehDaryaft = value;
		}

        #endregion

		#region Collection Properties
		/// <summary>
		/// A typed view over the base line collection, created on first read.
		/// </summary>
		Commons.Reactive.EList<Forooshgah.RadifSanadDaryaftPardakht> _Radifha = null;
		
		public virtual Commons.Reactive.EList<Forooshgah.RadifSanadDaryaftPardakht> Radifha
		{
			get
			{
				// The cast view is built once and reused, so every reader gets the same
				// collection.
				if(_Radifha == null)
					_Radifha = base.Radifha.Cast<Forooshgah.RadifSanadDaryaftPardakht>(true);
				
				return _Radifha;
			}
			set
			{
				// Once the getter has run, the view exists and setting this property throws. It
				// can only be set before the first read.
				if(_Radifha != null)
					throw new System.ApplicationException("This property isn't updatable after initialization");
				
				_Radifha = value;
				// Pushes the new lines to the base collection and raises a collection change so
				// listeners see the replacement.
				base.Radifha = _Radifha.OfType<RadifSanadDaryaftPardakht>();
				OnCollectionChanged("Radifha", Radifha);
			}
		}
		#endregion

		#region Fetch Paths
		/// <summary>
		/// The related paths fetched with a receipt: its lines, both parties, each line's account
		/// and each line's cheque.
		/// </summary>
		[FetchPath]
		public static List<string> GetFetchPath()
		{
			return new List<string>{
				"PersistentRadifha",
				"TarafAval",
				"TarafMoghabel",
				"PersistentRadifha.ShomarehHesabMa",
				"PersistentRadifha.Chek"
                };
		}
		#endregion

		public Daryaft() : base()
		{
		}
	}

	/// <summary>
	/// A document line that pays or receives by cheque.
	/// </summary>
	[Mercury.Framework.EntityInfo(Name="DaryaftPardakhtChek")]
	public class DaryaftPardakhtChek : Forooshgah.RadifSanadDaryaftPardakht
	{
		#region Properties
		Forooshgah.Chek _Chek = null;
		System.Nullable<bool> _AzSandoogh = null;
		

		/// <summary>
		/// Starts as false. The parameterless constructor keeps false, and the other constructor
		/// may set null, which makes validation throw.
		/// </summary>
		bool? _IsPardakht = false;

		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);

			// A cheque first attached to a receipt with no direction yet is marked as received and
			// held at the logged-in cashier's till; on a payment it is marked as not received.
			// Cheques that already have a direction (one taken from the till) are left as they are.
			if (name == "Sanad" || name == "Chek")
			{
				// DaramadHesab - دریافت
				if (Sanad != null && Chek != null && Sanad is Daryaft)
					if (Chek.IsDaryafti == null)
					{
						Chek.IsDaryafti = true;
						
						Chek.AkharinVazeyatChek = Forooshgah.VazeyatChek.NazdSandoogh;
						Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
						Chek.MahalChek = ForooshgahContext.LoggedInSandooghdar;
					}

				// HazineHesab - پرداخت
				if (Sanad != null && Chek != null && Sanad is Pardakht)
					if (Chek.IsDaryafti == null)
						Chek.IsDaryafti = false;
				
				if (name == "Chek" && Chek != null)
				{
					CopyChekValueToDaryaftPardakhtChek();

					// A handler is added on each Chek assignment and never removed, so a change to an
					// earlier cheque copies the current cheque's values into this line again.
					this.Chek.PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
					{
						CopyChekValueToDaryaftPardakhtChek();
					};
				}
			}
		}

		/// <summary>
		/// Amount, document number and our account number on this line always follow the cheque;
		/// a line with its cheque cleared keeps them.
		/// </summary>
		private void CopyChekValueToDaryaftPardakhtChek()
		{
			if (Chek == null) return;
			Mablagh = Chek.Mablagh;
			ShomarehMadrak = Chek.ShomarehMadrak;
			ShomarehHesabMa = Chek.ShomarehHesabChek;
		}
		#endregion

		/// <summary>
		/// Sets the pay/receive flag at construction, which is what CustomValidate requires to be
		/// non-null.
		/// </summary>
		public DaryaftPardakhtChek(bool? isPardakht)
		{
			_IsPardakht = isPardakht;
		}

		#region Properties
		[EntityPropertyInfo(Name="Chek", ManyToOneColumns="ChekID", OwnerRelation=true)]
		public virtual Forooshgah.Chek Chek
		{
			get
			{ 
				return _Chek; 
			}
			set 
			{
				object old_Chek = _Chek;
				_Chek = value;
				// When the framework is writing foreign keys itself, ChekID is left untouched
				// here.
				if (!EntityObject.ForeignKeyInsertUpdate)
					if(_Chek == null)
						ChekID = null;
					else
						ChekID = _Chek.ID;// if cache is not used, this will be null untill the entity object confirmed
				OnPropertyChanged("Chek", old_Chek, value); 
			}
		}
		
		[EntityPropertyInfo(Name="AzSandoogh")]
		public virtual System.Nullable<bool> AzSandoogh
		{
			get
			{ 
				return _AzSandoogh; 
			}
			set 
			{
				object old_AzSandoogh = _AzSandoogh;
				_AzSandoogh = value;
				OnPropertyChanged("AzSandoogh", old_AzSandoogh, value); 
			}
		}

		[DefaultValue(false)]
		[NotMapped]
		public virtual bool? IsPardakht
		{
			get
			{
				return _IsPardakht;
			}
			set
			{
				object old_IsPardakht = _IsPardakht;
				_IsPardakht = value; 
				OnPropertyChanged("IsPardakht", old_IsPardakht, value); 
			}
		}
		
		
		[EntityPropertyInfo(Name="ChekID", IsForeignKeyProperty=true, OwnerRelation=true)]
		public virtual System.Nullable<int> ChekID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each of these three properties is true only when its value is set.
		/// </summary>
		public virtual bool ChekAvailable
		{
			get { return Chek != null; }
		}
		
		public virtual bool AzSandooghAvailable
		{
			get { return AzSandoogh != null; }
		}
		
		public virtual bool IsPardakhtAvailable
		{
			get { return IsPardakht != null; }
		}
		#endregion

		public DaryaftPardakhtChek() : base()
		{
		}
			
		/// <summary>
		/// Records field errors for the line and its cheque. A line without a cheque gets a new
		/// empty one, which is then validated like any other.
		/// </summary>
		public override void CustomValidate()
		{
			base.CustomValidate();

			// The document number is required only on lines of the cheque kind. On any other line
			// its error is cleared.
			if (this.NoeVajh == Forooshgah.NoeVajh.Chek && ShomarehMadrak == null)
				SetPropertyError("ShomarehMadrak", "شماره چک نمی تواند خالی باشد.");
			else
				SetPropertyError("ShomarehMadrak", null);

			if (Chek == null)
				Chek = new Chek();

			// The error is recorded before the throw below, so the form has the message even
			// though validation stops.
			SetPropertyError("IsPardakht", (!IsPardakht.HasValue) ? "پرداخت نمی تواند خالی باشد." : null);

			if (!IsPardakht.HasValue)
				throw new ApplicationException("نمی تواند خالی باشد IsPardakht");

			Chek.Validate();
			// The line reports an error whenever the cheque itself is invalid.
			SetPropertyError("Chek", (!Chek.IsValid) ? "اطلاعات چک معتبر نیست" : null);
		}
	}

}
