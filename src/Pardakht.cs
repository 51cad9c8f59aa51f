/*
 * Models a payment document (Pardakht). On confirmation it updates the status, date and holder of
 * each cheque row according to the document kind. For charge, transfer and expense documents it
 * then builds and confirms a mirror Daryaft document with the two parties swapped. The mirror
 * document's rows come from CreatingRadifSanadMoghabel, which picks a row type for each payment
 * method and fills it through CopyRadifSanadDaryaftPardakhtInfo. Numbering uses the payment
 * counter in SanadStates, and validation rejects an account-to-account transfer whose two sides
 * share an ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Commons.Foundation;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Reactive;
namespace Forooshgah
{
	[EntityInfo(Name="Pardakht")]
	public  class Pardakht : SanadDaryaftPardakht
	{
		/// <summary>
		/// Not persisted. When true, AfterConfirm leaves the linked SanadTasvieh unconfirmed.
		/// </summary>
		[NotMapped]public virtual bool GeneratedBecauseOfEzafehVarizi
        {
            get;

            set;
        }
		/// <summary>
		/// Not persisted. When false, a Pardakht document moves a received cheque to KharjShodeh in
		/// the later branch of the cheque chain.
		/// </summary>
		[NotMapped]public virtual bool IsFromChekEvents
        {
            get;

            set;
        }
		public override void AfterCreation()
            {
            
            base.AfterCreation();
             // Set after the base call, so the base cannot leave any other kind on a new payment.
             this.NoeSanad=Forooshgah.NoeSanad.Pardakht;
            
            }
		public override void AfterConfirm()
            {
			base.AfterConfirm();
			// The settlement document is confirmed here only when this payment was not generated
			// because of an excess deposit.
			if(this.GeneratedBecauseOfEzafehVarizi == false && this.SanadTasvieh != null)
				this.SanadTasvieh.Confirm();
			
			// Only cheque rows are touched. Other payment methods pass through this loop
			// unchanged.
			this.Radifha.ForEach(radifPardakht =>
			{
			// A cheque taken from the cash box is always marked spent and handed to the
			// counterparty, whatever the document kind.
			if (radifPardakht.NoeVajh == NoeVajh.Chek && ((DaryaftPardakhtChek)radifPardakht).AzSandoogh == true)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.KharjShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
				// Raises the change notice for the cheque so it is saved with this document.
				OnRelatedEntityChanged(((DaryaftPardakhtChek)radifPardakht).Chek);
			}
			else if (radifPardakht.NoeVajh == NoeVajh.Chek && (((DaryaftPardakhtChek)radifPardakht).AzSandoogh == null || ((DaryaftPardakhtChek)radifPardakht).AzSandoogh == false))
			{
			// For the remaining cheques, the else-if branches are tried in order and the first
			// match wins. For example, on a Pardakht document a cheque with IsDaryafti false
			// becomes TahvilShodeh at the first Pardakht branch and never reaches the later
			// KharjShodeh branch.
			if(this.NoeSanad == Forooshgah.NoeSanad.SandooghBeSandooghMarkazi && ((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti == false)
			{
			
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.VagozarShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
				((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti = false;
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.Pardakht && ((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti == false)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.TahvilShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.SandooghBeSandooghMarkazi && ((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek != VazeyatChek.MostaradShodeh)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.NazdSandoogh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari && ((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti == true)
			{
			
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.Pardakht && this.IsFromChekEvents == false)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.KharjShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh)
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.VosoolShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafAval;
			}
			else if(((DaryaftPardakhtChek)radifPardakht).Chek.IsDaryafti == false && (this.NoeSanad == Forooshgah.NoeSanad.Pardakht || this.NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari || this.NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh || this.NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer))
			{
				((DaryaftPardakhtChek)radifPardakht).Chek.AkharinVazeyatChek = VazeyatChek.TahvilShodeh;
				((DaryaftPardakhtChek)radifPardakht).Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
				((DaryaftPardakhtChek)radifPardakht).Chek.MahalChek = this.TarafMoghabel;
			}			
			// Raised for every cheque row not taken from the cash box, including rows where no
			// branch changed anything.
			OnRelatedEntityChanged(((DaryaftPardakhtChek)radifPardakht).Chek);
			}
			});
			
			// After the rows are processed, at most one follow-up document is built and confirmed.
			// SharjSandoogh is checked first, then the three transfer kinds, then the expense
			// group.
			if(this != null && this.NoeSanad == Forooshgah.NoeSanad.SharjSandoogh)
			{
				var sharjAzSandoogh = CreatingSharjAzSandoogh();
				
				sharjAzSandoogh.Confirm();
			}
			else if(this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab
				|| this.NoeSanad == Forooshgah.NoeSanad.SandooghBeBank
				|| this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh)
				{
				 // For HesabBeHesab, SandooghBeBank and BankBeSandoogh, a SanadEnteghali Daryaft
				 // is built and confirmed.
				 var sanadEnteghali=CreatingSanadEnteghali();
				 
				 sanadEnteghali.Confirm();
				}
			else if(this != null && this.NoeDaryaftPardakht != null && this.NoeDaryaftPardakht.DastehDaryaftPardakht.GoroohDaryaftPardakht == GoroohDaryaftPardakht.Hazineh)
				{
				// Reached only when NoeDaryaftPardakht is set. Its DastehDaryaftPardakht is read
				// without a null check.
				var sanadHazineh = CreatingSanadHazineh();
				
				sanadHazineh.Confirm();
				}
			
                
			
		
	        }
		
		
		/// <summary>
		/// Returns an unconfirmed expense Daryaft linked back to this payment, with its parties
		/// swapped and its rows mirrored.
		/// </summary>
		private Daryaft CreatingSanadHazineh()
		{
		Daryaft sanadHazineh = new Daryaft();
		
		// AfterCreation runs before NoeSanad is assigned, so the expense kind replaces whatever
		// kind AfterCreation sets.
		sanadHazineh.AfterCreation();
		
		sanadHazineh.NoeSanad = Forooshgah.NoeSanad.SanadHazineh;
		sanadHazineh.TarafMoghabel = this.TarafAval;
		sanadHazineh.TarafAval = this.TarafMoghabel;
		EList<RadifSanadDaryaftPardakht> localRadif = CreatingRadifSanadMoghabel();
		// Any rows the new document already holds are dropped, so it carries only the mirrored
		// rows.
		sanadHazineh.Radifha.Clear();
		localRadif.ForEach(radif =>
		{
		sanadHazineh.Radifha.Add(radif);
		});
			// Links the generated document back to the payment that produced it.
			sanadHazineh.DaryaftPardakhtMortabet = this;
		return sanadHazineh;
		}

		 /// <summary>
		 /// Same sequence as CreatingSanadHazineh, but with the SanadEnteghali kind.
		 /// </summary>
		 private Daryaft CreatingSanadEnteghali()
		{
		Daryaft sanadEnteghali = new Daryaft();
		sanadEnteghali.AfterCreation();
		sanadEnteghali.NoeSanad = Forooshgah.NoeSanad.SanadEnteghali;
		sanadEnteghali.TarafAval = this.TarafMoghabel;
		sanadEnteghali.TarafMoghabel = this.TarafAval; 
		EList<RadifSanadDaryaftPardakht> localRadif = CreatingRadifSanadMoghabel();
		sanadEnteghali.Radifha.Clear();
		localRadif.ForEach(radif =>
		{
		sanadEnteghali.Radifha.Add(radif);
		});
		sanadEnteghali.DaryaftPardakhtMortabet = this;
		return sanadEnteghali;
		}
		
		/// <summary>
		/// Builds one mirror row for each row of this payment, in the same order.
		/// </summary>
		private EList<RadifSanadDaryaftPardakht> CreatingRadifSanadMoghabel()
		{
		var localRadifha = new EList<RadifSanadDaryaftPardakht>(false);
		this.Radifha.ForEach(radif =>
		{
			
		RadifSanadDaryaftPardakht radifMoghabel=null;
				// The row type depends on the payment method and, for notice and cheque rows, on
				// the document kind.
				switch(radif.NoeVajh)
					{
						case NoeVajh.DaryaftiKartKhan:
							// The source row's own DaryaftiKartKhan value becomes the mirror row.
							radifMoghabel =radif.DaryaftiKartKhan;
						    break;
						case NoeVajh.ElamiehVarizYaBardasht:
						// For BankBeSandoogh and HesabBeHesab, a deposit or withdrawal notice
						// becomes a cash row on the mirror side.
						if(this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh || this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab)
							radifMoghabel = new Naghdi{NoeVajh = NoeVajh.Naghdi};
							else
                            radifMoghabel = new ElamiehVarizYaBardasht();
							break;
						case NoeVajh.Chek:
						// For example, a HesabBeHesab payment with one cheque row of 500 yields
						// one Naghdi row. The copy step then gives it an amount of 500.
						if(this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab)
							radifMoghabel = new Naghdi{NoeVajh = NoeVajh.Naghdi};
							else
						    radifMoghabel =new DaryaftPardakhtChek{NoeVajh=NoeVajh.Chek, ShomarehMadrak=radif.ShomarehMadrak, Chek=radif.DaryaftPardakhtChek.Chek};
							break;
						case NoeVajh.Naghdi:
                            var naghdi=new Naghdi {NoeVajh = NoeVajh.Naghdi};
                            radifMoghabel = naghdi;
						    break;
						case NoeVajh.TakhfifNaghdi:
                          var takhfifNaghdi=new TakhfifNaghdi{NoeVajh = NoeVajh.TakhfifNaghdi};
                            radifMoghabel = takhfifNaghdi;
						    break;	 
						default:break;
					}
				// Fills the shared fields after the row type is chosen. This depends on the type
				// that was picked above.
				this.CopyRadifSanadDaryaftPardakhtInfo(GetType(),radif, ref radifMoghabel);	
				localRadifha.Add(radifMoghabel);
			});
			return localRadifha;
		}

        /// <summary>
        /// Reads and writes only the payment counter, kept apart from the counters of other
        /// document kinds.
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            return sanadStates.AkharinShomarehPardakht;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehPardakht = value;
        }

		/// <summary>
		/// The sanadType argument is not read.
		/// </summary>
		private void CopyRadifSanadDaryaftPardakhtInfo(Type sanadType, RadifSanadDaryaftPardakht sourceRadif, ref RadifSanadDaryaftPardakht targetRadif)
		{
				// For bank and cash-box transfers, only notice rows are retyped to Naghdi. Account
				// numbers, account party and document number are not copied in this case.
				if(this.NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh || this.NoeSanad == Forooshgah.NoeSanad.SandooghBeBank)
				{
					if(sourceRadif.NoeVajh == NoeVajh.ElamiehVarizYaBardasht)
					targetRadif.NoeVajh = NoeVajh.Naghdi;
				}
				else
				{
					// A row the builder already typed (a transfer's cash row) keeps its kind.
					targetRadif.NoeVajh = targetRadif.NoeVajh ?? sourceRadif.NoeVajh;
                    targetRadif.ShomarehHesabMa = sourceRadif.ShomarehHesabMa;
                    targetRadif.TarafHesab = sourceRadif.TarafHesab;
                    targetRadif.ShomarehMadrak = sourceRadif.ShomarehMadrak;
				}
					// Amount, receipt row and date are copied for every document kind.
					targetRadif.Mablagh = sourceRadif.Mablagh;
                    targetRadif.RadifResidVajh = sourceRadif.RadifResidVajh;
                    targetRadif.TarikhDaryaftPardakht = sourceRadif.TarikhDaryaftPardakht;

				// Cheque details are copied field by field when the target is a cheque row.
				// Otherwise the source's cheque object is assigned as is.
				if(targetRadif.NoeVajh == NoeVajh.Chek)
				{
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
                    targetRadif.DaryaftPardakhtChek = sourceRadif.DaryaftPardakhtChek;
				}
				else if(sourceRadif.NoeVajh == NoeVajh.DaryaftiKartKhan)
				{
					// Card-reader details are copied the same way, but this branch is chosen by
					// the source row's method, not the target's.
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
		/// Public and virtual, unlike the other builders. It produces an unconfirmed
		/// SharjAzSandoogh Daryaft linked to this payment.
		/// </summary>
		public virtual Daryaft CreatingSharjAzSandoogh()
            {
			Daryaft sharjAzSandoogh = new Daryaft();
			sharjAzSandoogh.AfterCreation();
			sharjAzSandoogh.NoeSanad = Forooshgah.NoeSanad.SharjAzSandoogh;
			sharjAzSandoogh.TarafAval = this.TarafMoghabel;
			sharjAzSandoogh.TarafMoghabel = this.TarafAval;
			EList<RadifSanadDaryaftPardakht> localRadif = CreatingRadifSanadMoghabel();
			sharjAzSandoogh.Radifha.Clear();
			localRadif.ForEach(radif =>
			{
			sharjAzSandoogh.Radifha.Add(radif);
			});
			sharjAzSandoogh.DaryaftPardakhtMortabet = this;
			return sharjAzSandoogh;
            }
		 
		 
		/// <summary>
		/// Exposes the base row list typed as RadifSanadDaryaftPardakht. It is created on first
		/// read and cached.
		/// </summary>
		public virtual EList<RadifSanadDaryaftPardakht> Radifha
		{
						get
						{
							return _Radifha ?? (_Radifha = base.Radifha.Cast<RadifSanadDaryaftPardakht>(true));
						}
						set 
						{
							// Because the getter also fills _Radifha, reading Radifha before
							// setting it makes any later set throw.
							if (this._Radifha != null) throw new ApplicationException("This property isn't updatable after initialization");
							this._Radifha = value;
							
							// The base list is replaced with a filtered view of the new list, and
							// then a change notice is raised.
							base.Radifha = this._Radifha.OfType<RadifSanadDaryaftPardakht>(false);
							OnCollectionChanged("Radifha", Radifha);
						}
		}
		private EList<RadifSanadDaryaftPardakht> _Radifha;

		/// <summary>
		/// Loads the persisted rows together with the payment.
		/// </summary>
		[FetchPath]
        public new static List<string> GetFetchPath()
        {
            return new List<string> {
					nameof(PersistentRadifha)
					};
        }

		public override void CustomValidate()
		{
			base.CustomValidate();
			if(this.NoeSanad == Forooshgah.NoeSanad.HesabBeHesab && this.TarafAval != null && this.TarafMoghabel != null)
				SetPropertyError("TarafAval", this.TarafAval.ID == this.TarafMoghabel.ID ? "حساب مبدا و مقصد نمی تواند یکسان باشد." : null);
		}
		 
	}
}
