/*
 * Base entity for a document that has a header, numbered rows, cashier, branch, fiscal period,
 * currency and tax-submission fields, mapped table-per-subclass so each document kind extends it.
 * AfterCreation fills defaults from ForooshgahContext, and BeforeInsert can draw the next number
 * from the shared SanadStates counter and save that counter before the document itself is
 * inserted. Each entity-reference setter mirrors the referenced ID into a matching foreign-key
 * property. OnPropertyChanged pulls Tarikh back inside fiscal bounds. EbtalAvailable decides
 * whether the document may be cancelled and collects its reasons in EbtalErrors and EbtalWarnings.
 * Rows are stored in PersistentRadifha and edited through the lazily built Radifha wrapper.
 */
using Commons.Foundation;
using Commons.Reactive;
using Forooshgah;
using Mercury.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Forooshgah
{
	[EntityInfo(Name = "Sanad", InheritanceModel = InheritanceModel.TablePerSubclass)]
	public class Sanad : EntityObject
	{
		/// <summary>
		/// Backing fields for the mapped properties below; within this class each is written only
		/// through its property setter, so every change raises a notification carrying the old
		/// value.
		/// </summary>
		private int _ID;
		
		private int _ShomarehSanad;
		
		private DateTime? _Tarikh;
		
		private string _TarikhShamsi;
		
		private NoeSanad? _NoeSanad;
		
		private string _Tozihat;
		
		private Karmand _Sandooghdar;

		private SanadHesabSandooghdar _SanadHesabSandooghdar;
		
		private DateTime? _TarikhEbtal;
		
		private DorehMali _DorehMali;

		private SanadMaliat _SanadMaliat;

		private Arz _Arz;
		
		/// <summary>
		/// Non-nullable, so zero stands for "no rate set", which is what NerkhArzAvailable tests.
		/// </summary>
		private decimal _NerkhArz;
		
		private DateTime? _TarikhFactorAsli;
		
		/// <summary>
		/// Two parallel groups of tax fields follow, one for submitting the document and one (the
		/// TaxCancel fields) for cancelling it; this class only stores them and reports whether
		/// each is set.
		/// </summary>
		private string _TaxId;
		
		private string _TaxReferenceNumber;
		
		private string _TaxStatus;
		
		private bool? _TaxSendStatus;
		
		private string _TaxErrorMessage;
		
		private string _TaxCancelId;
		
		private string _TaxCancelReferenceNumber;
		
		private string _TaxCancelStatus;
		
		private bool? _TaxCancelSendStatus;
		
		private string _TaxCancelErrorMessage;
		
		private VahedSenfi _Shobeh;

		/// <summary>
		/// Rebuilt on each EbtalAvailable call as "\r\n"-separated messages; not persisted.
		/// </summary>
		[NotMapped]
		public virtual string EbtalErrors { get; set; }

		[NotMapped]
		public virtual string EbtalWarnings { get; set; }

		/// <summary>
		/// Closed means linked to a cashier account document. The test uses the foreign-key value
		/// rather than the reference, so the document counts as closed as soon as the ID is set,
		/// with or without the object.
		/// </summary>
		[NotMapped]
		public virtual bool IsClosed
		{
			get
			{
				if (!SanadHesabSandooghdarID.HasValue)
					return false;
					
				return true;
			}
		}

		/// <summary>
		/// ID is database-generated and stays 0 until insert, so 0 picks the new-document label;
		/// otherwise the label is the document number.
		/// </summary>
		[EntityPropertyInfo(IsTitleProperty = true)]
		public virtual string SanadTitle
		{
			get
			{
				if (ID == 0)
					return "سند جدید";
				else
					return "شماره: " + ShomarehSanad;
			}
		}
		
		public override string Title
		{
			get
			{
				return SanadTitle;
			}
		}

		/// <summary>
		/// The handler raises a SanadTitle change whenever ShomarehSanad changes, so a bound title
		/// follows the number; a change of ID does not refresh it.
		/// </summary>
		public override void AfterCreation()
		{
			PropertyChanged += new PropertyChangedEventHandler((sender, args) =>
			{
				if (args.PropertyName == "ShomarehSanad")
					OnPropertyChanged("SanadTitle");
			});

			// With persistence the first active fiscal period is used and DorehMali stays unset
			// when there is none; without persistence First() throws on an empty ActiveFiscalYear.
			if (MercuryContext.Persistence)
			{
				var querableDorehMaliFaal = ForooshgahContext.DorehMaliFaal;
				var dorehMaliFaal = querableDorehMaliFaal.FirstOrDefault();
				if (dorehMaliFaal != null) this.DorehMali = dorehMaliFaal;
			}
			else
				this.DorehMali = ForooshgahContext.ActiveFiscalYear.First();

			
			Tarikh = MercuryContext.CurrentDate;

			// A logged-in cashier also fixes the branch, taken from the user's current-branch
			// setting. SingleOrDefault leaves Shobeh null when no branch matches and throws on
			// duplicate IDs. Without a logged-in cashier Shobeh is not set here at all.
			if (ForooshgahContext.LoggedInSandooghdar != null)
			{
				Sandooghdar = ForooshgahContext.LoggedInSandooghdar;
				Shobeh = ForooshgahContext.VahedSenfi.SingleOrDefault(shobeh => shobeh.ID == ForooshgahContext.ShobehUserSettings.ShobehJari);
			}
			else
			{
				var queriableKarmand = ForooshgahContext.Sandooghdar.Where(karmand => karmand.Sandooghdar == true);
				Sandooghdar = queriableKarmand.GetResult();
			}
			// Takes the first currency; NerkhArz is copied from it only through
			// CalculateProperties.
			this.Arz = ForooshgahContext.Arz.FirstOrDefault();
		}
		
		/// <summary>
		/// Runs only with automatic numbering. A number of 0 means none was entered: with last
		/// number 41 the document gets 42 and the counter becomes 42. A non-zero number entered by
		/// hand is kept and the counter is not advanced. In this mode the date is always reset to
		/// the current date and its Persian form stored, even when the number was entered by hand.
		/// </summary>
		public override void BeforeInsert()
		{
			base.BeforeInsert();

			if (ForooshgahContext.SanadSettings.ShomarehSanadAutomatic == true)
			{
				var sanadStates = ForooshgahContext.SanadStates;

				if (ShomarehSanad == 0)
				{
					ShomarehSanad = GetAkharinShomareh(sanadStates) + 1;
					SetAkharinShomareh(sanadStates, ShomarehSanad);

					// The counter is saved in its own session inside BeforeInsert, so it is
					// written before this document's insert completes.
					using (var hSandh = new SessionHandler(false, false, false, false, false))
					{
						hSandh.Session.SaveStates(sanadStates);
					}
				}

				Tarikh = MercuryContext.CurrentDate;
				TarikhShamsi = PersianDateUtil.GetPersianDate(Tarikh.Value, false, true);
			}
		}

		/// <summary>
		/// Virtual, so a subclass can read and write a different counter on the same SanadStates,
		/// and BeforeInsert then numbers from that counter.
		/// </summary>
		public virtual int GetAkharinShomareh(SanadStates sanadStates)
		{
			return sanadStates.AkharinShomarehSanad;
		}

		public virtual void SetAkharinShomareh(SanadStates sanadStates, int value)
		{
			sanadStates.AkharinShomarehSanad = value;
		}
		
		/// <summary>
		/// Returns whether cancellation is allowed. Only detached or persistent documents qualify,
		/// and only if they are not closed and not tied to a tax report. Outside a cashier session
		/// the ownership rule is skipped. The type checks below run in order and the first match
		/// decides. Only documents that get past all of them reach the stock check, and only a
		/// false return from there is explained in EbtalErrors.
		/// </summary>
		public virtual bool EbtalAvailable()
		{
			EbtalErrors = "";
			EbtalWarnings = "";

			if ((State == EntityState.Detached || State == EntityState.Persistent) && !IsClosed && SanadMaliatID == null)
			{ 
				// The own-documents rule applies only when a cashier is logged in.
				if (ForooshgahContext.LoggedInSandooghdar != null && !ForooshgahContext.LoggedInSandooghdar.IsSarparast && SandooghdarID != ForooshgahContext.LoggedInSandooghdar.ID)
					return false;
				
				// Sales invoices and purchase returns may always be cancelled once the general
				// conditions hold.
				if (this is FactorForoosh || this is OdatKharid)
					return true;

				// Stock documents with Voroodi equal to -1 need no stock check.
				if (this is SanadAnbar && ((SanadAnbar)this).Voroodi == -1)
					return true;

				// An opening-stock document is cancellable only while exactly one fiscal period
				// exists (none also passes the count), and then only if SodoorAvvalDorehAvailable
				// allows it.
				if (this is SanadAnbar && ((SanadAnbar)this).NoeSanadAnbar.Code == "EftetahiyehAnbar")
				{
					if (ForooshgahContext.DorehMali.ToList().Count() > 1)
						return false;

					return ForooshgahContext.SodoorAvvalDorehAvailable;
				}

				if (this is Sefaresh && (((Sefaresh)this).AkharinVazeyatSefaresh == VazeyatSefaresh.FactorShodeh || ((Sefaresh)this).AkharinVazeyatSefaresh == VazeyatSefaresh.TasviehShodeh))
					return false;

				if  (this is Sefaresh)
					return true;

				string errorMessage = null;
				string warningMessage = null;

				// The per-row stock check runs only for detached documents; a persistent document
				// reaching this point passes straight to the error test. The casts mean any
				// document reaching the loop must be a SanadKala whose rows are RadifSanadKala.
				if (State == EntityState.Detached)
				{
					Radifha.ForEach(radifSanad =>
					{
						var radifSanadKala = (RadifSanadKala)radifSanad;
						// Looks up the stock record for this item in this document's warehouse; a
						// missing record counts as zero stock.
						var mojoodiAnbarKala = ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodiAnbar => mojoodiAnbar.KalaID == radifSanadKala.KalaID && mojoodiAnbar.AnbarID == ((SanadKala)this).Anbar.ID);

						decimal mojoodi = 0;
						if (mojoodiAnbarKala != null)
							mojoodi = mojoodiAnbarKala.Mojoodi;

						// ControlMojoodi 3 makes a shortage an error. Example: stock 5, quantity
						// 8, so 5 < 8 gives the error. Zero stock is an error even for quantity 0.
						if ((mojoodi == 0 || mojoodi < radifSanadKala.Meghdar) && ForooshgahContext.ValidationSettings.ControlMojoodi == 3)
							errorMessage = $"موجودی {radifSanadKala.Kala.Onvan} کافی نیست";

						if (errorMessage == null)
						{
							// Minimum-stock check, made only when the row has no shortage error.
							// Example: stock 10, quantity 4, minimum 8 gives 10 - 4 = 6 < 8, an
							// error when ContorlHadeAghalHadeAksarMojoodi is 3.
							if (radifSanadKala.Meghdar != 0 && mojoodi - radifSanadKala.Meghdar < (decimal)radifSanadKala.Kala.HadeaghalMeghdarKalaDarAnbar && ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 3)
								errorMessage = $"با ثبت این سند موجودی {radifSanadKala.Kala.Onvan} کمتر از حداقل موجودی می شود.";
						}

						// Setting 2 on either control gives the same checks as warnings, which
						// never block cancellation. Unlike the error check, a zero quantity raises
						// no warning.
						if (radifSanadKala.Meghdar != 0 && radifSanadKala.Meghdar > mojoodi && ForooshgahContext.ValidationSettings.ControlMojoodi == 2)
							warningMessage = $"موجودی {radifSanadKala.Kala.Onvan} کافی نیست";

						if (warningMessage == null)
						{
							if (radifSanadKala.Meghdar != 0 && mojoodi - radifSanadKala.Meghdar < (decimal)radifSanadKala.Kala.HadeaghalMeghdarKalaDarAnbar && ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 2)
								warningMessage = $"با ثبت این سند موجودی {radifSanadKala.Kala.Onvan} کمتر از حداقل موجودی می شود.";
						}

						// Messages are appended per row and the locals reset, so one row's message
						// is not carried into the next row.
						if (errorMessage != null)
						{
							EbtalErrors += errorMessage + "\r\n";
							errorMessage = null;
						}

						if (warningMessage != null)
						{
							EbtalWarnings += warningMessage + "\r\n";
							warningMessage = null;
						}
					});
				}

				// Any error blocks cancellation; warnings alone still return true at the end.
				if (!String.IsNullOrEmpty(EbtalErrors))
					return false;
			}
			else
			{
				// The comparison is lifted over int?, so a null SanadMaliatID is also "not 0" and
				// returns here without a message; the message below is added only when
				// SanadMaliatID equals 0.
				if (SanadMaliatID != 0)
					return false;

				EbtalErrors += "فقط سند های ذخیره شده یا تایید شده امکان ابطال دارند.\r\n";
				return false;
			}

			return true;
		}

		/// <summary>
		/// Virtual with an empty body, so on a type that does not override it the call changes
		/// nothing.
		/// </summary>
		public virtual void Ebtal()
		{
			
		}
		
		/// <summary>
		/// Choosing a currency copies its current rate into NerkhArz. A later change to the
		/// currency's rate does not alter documents already set. Setting Arz to null leaves the
		/// rate as it is.
		/// </summary>
		protected override void CalculateProperties(string changedPropertyName)
		{
			base.CalculateProperties(changedPropertyName);
			if (changedPropertyName == "Arz" && this.Arz != null)
				NerkhArz = this.Arz.Nerkh;
		}
		
		/// <summary>
		/// Identity key assigned by the database; Identifier returns it as text.
		/// </summary>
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
                // The old value is boxed before the field is overwritten so the notification can
                // report both values; every property setter below follows this pattern.
                object oldValue = _ID;
                    _ID = value;
                
                OnPropertyChanged("ID", oldValue, value);
            }
        }
		
		/// <summary>
		/// Code property; CodeValue returns it as text. 0 marks an unassigned number that
		/// BeforeInsert fills in automatic mode.
		/// </summary>
		[EntityPropertyInfo(Name = "ShomarehSanad", IsCodeProperty = true)]
		public virtual int ShomarehSanad
		{
            get
            {
				return _ShomarehSanad;
			}

            set
            {
                object oldValue = _ShomarehSanad;
                    _ShomarehSanad = value;
                
                OnPropertyChanged("ShomarehSanad", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "Tarikh")]
		[Required]
		public virtual DateTime? Tarikh
		{
            get
            {
				return _Tarikh;
			}

            set
            {
                object oldValue = _Tarikh;
                    _Tarikh = value;
                
                    // Validates the value just stored, so an invalid date is still kept and only
                    // flagged.
                    Validate_DateTime("Tarikh", Tarikh);
                
                OnPropertyChanged("Tarikh", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TarikhShamsi")]
		public virtual string TarikhShamsi
		{
            get
            {
				return _TarikhShamsi;
			}

            set
            {
                object oldValue = _TarikhShamsi;
                    _TarikhShamsi = value;
                
                OnPropertyChanged("TarikhShamsi", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "NoeSanad")]
		public virtual NoeSanad? NoeSanad
		{
            get
            {
				return _NoeSanad;
			}

            set
            {
                object oldValue = _NoeSanad;
                    _NoeSanad = value;
                
                OnPropertyChanged("NoeSanad", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "Tozihat")]
		public virtual string Tozihat
		{
            get
            {
				return _Tozihat;
			}

            set
            {
                object oldValue = _Tozihat;
                    _Tozihat = value;
                
                OnPropertyChanged("Tozihat", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "Sandooghdar", ManyToOneColumns = "SandooghdarID")]
		[Required]
		public virtual Karmand Sandooghdar
		{
            get
            {
				return _Sandooghdar;
			}

            set
            {
                object oldValue = _Sandooghdar;
                    _Sandooghdar = value;
                
                    // While ForeignKeyInsertUpdate is set, SandooghdarID is left as it is, so a
                    // foreign key written directly is not overwritten by the reference; otherwise
                    // the ID follows the reference and a null reference clears it. The same rule
                    // holds in every reference setter below.
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_Sandooghdar != null)
                            SandooghdarID = _Sandooghdar.ID;
                        else
                            SandooghdarID = default(int?);
                    }
                
                    Validate_Entity("Sandooghdar", Sandooghdar);
                
                OnPropertyChanged("Sandooghdar", oldValue, value);
            }
        }
		
		/// <summary>
		/// Setting this reference also sets SanadHesabSandooghdarID, which makes IsClosed true and
		/// blocks cancellation.
		/// </summary>
		[EntityPropertyInfo(Name = "SanadHesabSandooghdar", ManyToOneColumns = "SanadHesabSandooghdarID")]
		public virtual SanadHesabSandooghdar SanadHesabSandooghdar
		{
            get
            {
				return _SanadHesabSandooghdar;
			}

            set
            {
                object oldValue = _SanadHesabSandooghdar;
                    _SanadHesabSandooghdar = value;
                
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_SanadHesabSandooghdar != null)
                            SanadHesabSandooghdarID = _SanadHesabSandooghdar.ID;
                        else
                            SanadHesabSandooghdarID = default(int?);
                    }
                
                OnPropertyChanged("SanadHesabSandooghdar", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TarikhEbtal")]
		public virtual DateTime? TarikhEbtal
		{
            get
            {
				return _TarikhEbtal;
			}

            set
            {
                object oldValue = _TarikhEbtal;
                    _TarikhEbtal = value;
                
                OnPropertyChanged("TarikhEbtal", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "DorehMali", ManyToOneColumns = "DorehMaliID")]
		[Required]
		public virtual DorehMali DorehMali
		{
            get
            {
				return _DorehMali;
			}

            set
            {
                object oldValue = _DorehMali;
                    _DorehMali = value;
                
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_DorehMali != null)
                            DorehMaliID = _DorehMali.ID;
                        else
                            DorehMaliID = default(int?);
                    }
                
                    Validate_Entity("DorehMali", this.DorehMali);
                
                OnPropertyChanged("DorehMali", oldValue, value);
            }
        }
		
		/// <summary>
		/// A linked tax report makes SanadMaliatID non-null, and EbtalAvailable then refuses
		/// cancellation.
		/// </summary>
		[EntityPropertyInfo(Name = "SanadMaliat", ManyToOneColumns = "SanadMaliatID")]
		public virtual SanadMaliat SanadMaliat
		{
            get
            {
				return _SanadMaliat;
			}

            set
            {
                object oldValue = _SanadMaliat;
                    _SanadMaliat = value;
                
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_SanadMaliat != null)
                            SanadMaliatID = _SanadMaliat.ID;
                        else
                            SanadMaliatID = default(int?);
                    }
                
                OnPropertyChanged("SanadMaliat", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "Arz", ManyToOneColumns = "ArzID")]
		public virtual Arz Arz
		{
            get
            {
				return _Arz;
			}

            set
            {
                object oldValue = _Arz;
                    _Arz = value;
                
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_Arz != null)
                            ArzID = _Arz.ID;
                        else
                            ArzID = default(int?);
                    }
                
                OnPropertyChanged("Arz", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "NerkhArz")]
		public virtual decimal NerkhArz
		{
            get
            {
				return _NerkhArz;
			}

            set
            {
                object oldValue = _NerkhArz;
                    _NerkhArz = value;
                
                OnPropertyChanged("NerkhArz", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TarikhFactorAsli")]
		public virtual DateTime? TarikhFactorAsli
		{
            get
            {
				return _TarikhFactorAsli;
			}

            set
            {
                object oldValue = _TarikhFactorAsli;
                    _TarikhFactorAsli = value;
                
                OnPropertyChanged("TarikhFactorAsli", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxId")]
		public virtual string TaxId
		{
            get
            {
				return _TaxId;
			}

            set
            {
                object oldValue = _TaxId;
                    _TaxId = value;
                
                OnPropertyChanged("TaxId", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxReferenceNumber")]
		public virtual string TaxReferenceNumber
		{
            get
            {
				return _TaxReferenceNumber;
			}

            set
            {
                object oldValue = _TaxReferenceNumber;
                    _TaxReferenceNumber = value;
                
                OnPropertyChanged("TaxReferenceNumber", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxStatus")]
		public virtual string TaxStatus
		{
            get
            {
				return _TaxStatus;
			}

            set
            {
                object oldValue = _TaxStatus;
                    _TaxStatus = value;
                
                OnPropertyChanged("TaxStatus", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxSendStatus")]
		public virtual bool? TaxSendStatus
		{
            get
            {
				return _TaxSendStatus;
			}

            set
            {
                object oldValue = _TaxSendStatus;
                    _TaxSendStatus = value;
                
                OnPropertyChanged("TaxSendStatus", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxErrorMessage")]
		public virtual string TaxErrorMessage
		{
            get
            {
				return _TaxErrorMessage;
			}

            set
            {
                object oldValue = _TaxErrorMessage;
                    _TaxErrorMessage = value;
                
                OnPropertyChanged("TaxErrorMessage", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxCancelId")]
		public virtual string TaxCancelId
		{
            get
            {
				return _TaxCancelId;
			}

            set
            {
                object oldValue = _TaxCancelId;
                    _TaxCancelId = value;
                
                OnPropertyChanged("TaxCancelId", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxCancelReferenceNumber")]
		public virtual string TaxCancelReferenceNumber
		{
            get
            {
				return _TaxCancelReferenceNumber;
			}

            set
            {
                object oldValue = _TaxCancelReferenceNumber;
                    _TaxCancelReferenceNumber = value;
                
                OnPropertyChanged("TaxCancelReferenceNumber", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxCancelStatus")]
		public virtual string TaxCancelStatus
		{
            get
            {
				return _TaxCancelStatus;
			}

            set
            {
                object oldValue = _TaxCancelStatus;
                    _TaxCancelStatus = value;
                
                OnPropertyChanged("TaxCancelStatus", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxCancelSendStatus")]
		public virtual bool? TaxCancelSendStatus
		{
            get
            {
				return _TaxCancelSendStatus;
			}

            set
            {
                object oldValue = _TaxCancelSendStatus;
                    _TaxCancelSendStatus = value;
                
                OnPropertyChanged("TaxCancelSendStatus", oldValue, value);
            }
        }
		
		[EntityPropertyInfo(Name = "TaxCancelErrorMessage")]
		public virtual string TaxCancelErrorMessage
		{
            get
            {
				return _TaxCancelErrorMessage;
			}

            set
            {
                object oldValue = _TaxCancelErrorMessage;
                    _TaxCancelErrorMessage = value;
                
                OnPropertyChanged("TaxCancelErrorMessage", oldValue, value);
            }
        }
		
		/// <summary>
		/// Required, yet AfterCreation assigns it only in a cashier session, so in other cases the
		/// branch must be set before Validate passes.
		/// </summary>
		[EntityPropertyInfo(Name = "Shobeh", ManyToOneColumns = "ShobehID")]
		[Required]
		public virtual VahedSenfi Shobeh
		{
            get
            {
				return _Shobeh;
			}

            set
            {
                object oldValue = _Shobeh;
                    _Shobeh = value;
                
                    if (!ForeignKeyInsertUpdate)
                    {
                        if (_Shobeh != null)
                            ShobehID = _Shobeh.ID;
                        else
                            ShobehID = default(int?);
                    }
                
                    Validate_Entity("Shobeh", Shobeh);
                
                OnPropertyChanged("Shobeh", oldValue, value);
            }
        }
		
		/// <summary>
		/// Plain auto-properties with no notification; the reference setters above keep them in
		/// step unless ForeignKeyInsertUpdate is set.
		/// </summary>
		[EntityPropertyInfo(Name = "SandooghdarID", IsForeignKeyProperty = true)]
		public virtual int? SandooghdarID
		{
			get;
			set;
        }
		
		[EntityPropertyInfo(Name = "SanadHesabSandooghdarID", IsForeignKeyProperty = true)]
		public virtual int? SanadHesabSandooghdarID
		{
			get;
			set;
        }
		
		[EntityPropertyInfo(Name = "DorehMaliID", IsForeignKeyProperty = true)]
		public virtual int? DorehMaliID
		{
			get;
			set;
        }
		
		[EntityPropertyInfo(Name = "SanadMaliatID", IsForeignKeyProperty = true)]
		public virtual int? SanadMaliatID
		{
			get;
			set;
        }
		
		[EntityPropertyInfo(Name = "ArzID", IsForeignKeyProperty = true)]
		public virtual int? ArzID
		{
			get;
			set;
        }
		
		[EntityPropertyInfo(Name = "ShobehID", IsForeignKeyProperty = true)]
		public virtual int? ShobehID
		{
			get;
			set;
        }
		
		/// <summary>
		/// Mapped row collection joined on SanadID as a parent-child relation and loaded eagerly
		/// through GetFetchPath.
		/// </summary>
		private IList<RadifSanad> _PersistentRadifha = new List<RadifSanad>();
		[EntityPropertyInfo(Name = "Radifha", KeyColumns = "SanadID", ParentChildRelation = true)]
		public virtual IList<RadifSanad> PersistentRadifha
		{
			get
			{
				return _PersistentRadifha;
			}
			set
			{
				_PersistentRadifha = value;
			}
		}
		
		/// <summary>
		/// Built on first read from PersistentRadifha and hooked to RadifhaChanged. After that it
		/// cannot be replaced: the setter throws once a wrapper exists, including one created by
		/// any earlier read.
		/// </summary>
		private EList<RadifSanad> _Radifha;
		public virtual EList<RadifSanad> Radifha
		{
			get
			{
				if (_Radifha == null)
				{
					_Radifha = PersistentRadifha.ToEList(true);
					_Radifha.ListChanged += new ListChangedEventHandler(RadifhaChanged);
				}

				return _Radifha;
			}
			set
			{
				if (_Radifha != null)
					throw new ApplicationException("This property isn't updatable after initialization");

				_Radifha = value;
                // The persisted list is swapped for one taken from the new wrapper, so the mapping
                // and the wrapper share the same rows.
                PersistentRadifha = _Radifha.OfType<RadifSanad>(false);
				_Radifha.ListChanged += new ListChangedEventHandler(RadifhaChanged);

				OnCollectionChanged("Radifha", Radifha);
			}
			
		}
		
		/// <summary>
		/// Every list change raises a Radifha collection change. On an add, the new row is linked
		/// back to this document through its Sanad property and then gets its own AfterCreation, so
		/// rows added through Radifha receive defaults and the parent link.
		/// </summary>
		private void RadifhaChanged(object sender, ListChangedEventArgs args)
		{
			OnCollectionChanged("Radifha", Radifha);

			if (args.ListChangedType == ListChangedType.ItemAdded)
            {
				UpdateCollectionReferenceToParent(Radifha, args.NewIndex, "Sanad");
				Radifha[args.NewIndex].AfterCreation();
			}
		}
		
		/// <summary>
		/// Each flag below is true when its value differs from the default: non-zero, non-null or
		/// HasValue.
		/// </summary>
		public virtual bool ShomarehSanadAvailable
		{
			get
			{
				return ShomarehSanad != 0;
			}
		}
		
		public virtual bool TarikhAvailable
		{
			get
			{
				return Tarikh.HasValue;
			}
		}
		
		public virtual bool TarikhShamsiAvailable
		{
			get
			{
				return TarikhShamsi != null;
			}
		}
		
		public virtual bool NoeSanadAvailable
		{
			get
			{
				return NoeSanad.HasValue;
			}
		}
		
		public virtual bool TozihatAvailable
		{
			get
			{
				return Tozihat != null;
			}
		}
		
		public virtual bool RadifhaAvailable
		{
			get
			{
				// Reading this flag creates the Radifha wrapper if it does not exist yet.
				return Radifha.Count > 0;
			}
		}
		
		public virtual bool SandooghdarAvailable
		{
			get
			{
				return Sandooghdar != null;
			}
		}
		
		public virtual bool SanadHesabSandooghdarAvailable
		{
			get
			{
				return SanadHesabSandooghdar != null;
			}
		}
		
		public virtual bool TarikhEbtalAvailable
		{
			get
			{
				return TarikhEbtal.HasValue;
			}
		}
		
		public virtual bool DorehMaliAvailable
		{
			get
			{
				return DorehMali != null;
			}
		}
		
		public virtual bool SanadMaliatAvailable
		{
			get
			{
				return SanadMaliat != null;
			}
		}
		
		public virtual bool ArzAvailable
		{
			get
			{
				return Arz != null;
			}
		}
		
		public virtual bool NerkhArzAvailable
		{
			get
			{
				return NerkhArz != 0.0M;
			}
		}
		
		public virtual bool TarikhFactorAsliAvailable
		{
			get
			{
				return TarikhFactorAsli.HasValue;
			}
		}
		
		public virtual bool TaxIdAvailable
		{
			get
			{
				return TaxId != null;
			}
		}
		
		public virtual bool TaxReferenceNumberAvailable
		{
			get
			{
				return TaxReferenceNumber != null;
			}
		}
		
		public virtual bool TaxStatusAvailable
		{
			get
			{
				return TaxStatus != null;
			}
		}
		
		public virtual bool TaxSendStatusAvailable
		{
			get
			{
				return TaxSendStatus.HasValue;
			}
		}
		
		public virtual bool TaxErrorMessageAvailable
		{
			get
			{
				return TaxErrorMessage != null;
			}
		}
		
		public virtual bool TaxCancelIdAvailable
		{
			get
			{
				return TaxCancelId != null;
			}
		}
		
		public virtual bool TaxCancelReferenceNumberAvailable
		{
			get
			{
				return TaxCancelReferenceNumber != null;
			}
		}
		
		public virtual bool TaxCancelStatusAvailable
		{
			get
			{
				return TaxCancelStatus != null;
			}
		}
		
		public virtual bool TaxCancelSendStatusAvailable
		{
			get
			{
				return TaxCancelSendStatus.HasValue;
			}
		}
		
		public virtual bool TaxCancelErrorMessageAvailable
		{
			get
			{
				return TaxCancelErrorMessage != null;
			}
		}
		
		public virtual bool ShobehAvailable
		{
			get
			{
				return Shobeh != null;
			}
		}
		
		public override string Identifier
		{
			get
			{
				return ID.ToString();
			}
		}
		
		public override string CodeValue
		{
			get
			{
				return ShomarehSanad.ToString();
			}
		}
		
		/// <summary>
		/// When DefaultDate is set, all three dates take it, so TarikhEbtalAvailable and
		/// TarikhFactorAsliAvailable are true from construction; AfterCreation later replaces
		/// Tarikh with the current date.
		/// </summary>
		public Sanad()
		{
			if (DefaultDate != null)
			{
				Tarikh = DefaultDate;
				TarikhEbtal = DefaultDate;
				TarikhFactorAsli = DefaultDate;
			}
		}
		
		/// <summary>
		/// Repeats the setter checks, so values never assigned through a setter are checked too.
		/// </summary>
		public override void Validate()
		{
			
			Validate_DateTime("Tarikh", Tarikh);
			Validate_Entity("Sandooghdar", Sandooghdar);
			Validate_Entity("DorehMali", this.DorehMali);
			Validate_Entity("Shobeh", Shobeh);
			
			base.Validate();
		}
		
		/// <summary>
		/// Names the row collection for eager loading together with the document.
		/// </summary>
		[FetchPath]
		public static List<string> GetFetchPath()
		{
			return new List<string>(new string[] { 
				"PersistentRadifha", 
			});
		}
		
		

		public virtual string Type { get; set; }

		public override void ValidateSemantics()
		{
			base.ValidateSemantics();

			// Every document except the cashier account document and the tax report (its rows are Asnad) must have at least one row.
			if (!(this is SanadHesabSandooghdar) && !(this is SanadMaliat))
				SetPropertyError("Radifha", () => this.Radifha.Count == 0, "سند باید حداقل یک ردیف داشته باشد");
		}

		/// <summary>
		/// Keeps Tarikh within bounds when it changes. A date after the active period's end is set
		/// to that end date. Otherwise a date before the last financial document's date is set to
		/// that date. Only one bound is applied per change.
		/// </summary>
		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);

			if (name == "Tarikh")
			{
				var tarikh = Tarikh;
				// With no active fiscal period there is no upper bound, and only the lower bound
				// below applies.
				var tarikhPayan = ForooshgahContext.DorehMaliFaal.FirstOrDefault()?.TarikhPayan;
				// The lifted comparison is false when either side is null, so a missing date or a
				// missing period falls through to the lower-bound check.
				if (tarikh > tarikhPayan)
				{
					MercuryContext.ShowMessage("تاريخ در محدوده سال مالي قرار ندارد، تاريخ آخرين روز سال مالي به عنوان تاريخ پيش فرض در نظر گرفته شده است");
					// Reached only when the query above found a period, because a null end date
					// cannot compare greater.
					Tarikh = ForooshgahContext.DorehMaliFaal.FirstOrDefault().TarikhPayan;
				}
				else
				{ 
					tarikhPayan = ForooshgahContext.MaliStates.TarikhAkharinSanadMali;

					if (tarikhPayan != null)
					{
						var TarikhAkharinMlFaal = ForooshgahContext.MaliStates.TarikhAkharinSanadMali.Value;

						if (Tarikh < TarikhAkharinMlFaal)
						{
							MercuryContext.ShowMessage("تاريخ سند بايد بزرگتر از آخرين تاريخ صدور سند مالي باشد، تاريخ آخرين صدور سند مالي به عنوان تاريخ سند در نظر گرفته خواهد شد");
							Tarikh = TarikhAkharinMlFaal;
						}
					}
				}
			}
		}

		/// <summary>
		/// With a manual range the number may not exceed TaShomarehSanad: with an upper limit of
		/// 5000, number 5001 gets an error. Otherwise a null message is passed for the property.
		/// </summary>
		public override void CustomValidate()
		{
			base.CustomValidate();

			if (ForooshgahContext.ShomarehSanadSettings.ManualRange == true)
				SetPropertyError("ShomarehSanad", ShomarehSanad > ForooshgahContext.ShomarehSanadSettings.TaShomarehSanad ? $"شماره سند نمی تواند از {ForooshgahContext.ShomarehSanadSettings.TaShomarehSanad} بیشتر باشد" : null);
		}
	}
	 
}
