/*
 * Holds one goods line of a document and works out its money columns. Each mapped setter stores
 * the value and reports the property name with its old and new values. CalculatePropertiesPartial
 * and CalculateProperties receive a changed property name and branch on it. The first fills the
 * price and unit from the item and the document type. The second rolls unit price and quantity
 * into the total, duties, tax and grand total. ControlMojoodi and ControlHadeAksrMojoodi compare
 * the quantity with warehouse stock limits, CustomValidate rechecks required and negative-value
 * errors, and warnings live in a dictionary of their own.
 */
namespace Forooshgah {
	using Mercury.Framework;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;

	[EntityInfo(Name="RadifSanadKala")]
	public class RadifSanadKala : RadifSanad {
		private decimal _MeghdarGhabli;
		private Kala _Kala;
		private VahedKala _Vahed;
		private decimal _BahayeVahed;
		private decimal _BahayeVahedArzi;
		private decimal _Meghdar;
		private decimal _BahayeKol;
		private decimal _BahayeKolArzi;
		private decimal _DarsadAvarez;
		private decimal _Avarez;
		private decimal _DarsadMaliat;
		private decimal _Maliat;
		private NoeTakhfif? _NoeTakhfif;
		private decimal _TakhfifDarsadi;
		private decimal _Takhfif;
		private MojoodiAnbar _MojoodiAnbar;
		private string _OnvanKala;
		private decimal _BahayeKolBaEzafatVaKosoor;
		private decimal _KerayehHaml;
		/// <summary>
		/// Keyed by property name and holding at most one warning each; SetPropertyWarning adds,
		/// overwrites and removes entries apart from the error collection.
		/// </summary>
		protected Dictionary<string, string> propertyWarnings = new Dictionary<string, string>();

		public RadifSanadKala() {
		}

		#region Properties
			/// <summary>
			/// NotMapped keeps this value on the object only, never read from or written to a
			/// column; the same holds for MojoodiAnbar, OnvanKala and MojoodiAnbarID.
			/// </summary>
			[NotMapped]
			public virtual decimal MeghdarGhabli {
				get { return this._MeghdarGhabli; }
				set {
					var previous = _MeghdarGhabli;
					this._MeghdarGhabli = value;
					this.OnPropertyChanged("MeghdarGhabli",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Kala", ManyToOneColumns="KalaID")]
			public virtual Kala Kala {
				get { return this._Kala; }
				set {
					var previous = _Kala;
					this._Kala = value;
					// KalaID follows the object only while the static ForeignKeyInsertUpdate flag
					// is off, and a null Kala then gives a null KalaID.
					if (!Mercury.Framework.EntityObject.ForeignKeyInsertUpdate)
						KalaID = (_Kala != null)? (int?)_Kala.ID : (int?)null;
					this.OnPropertyChanged("Kala",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Vahed", ManyToOneColumns="VahedID")]
			[Required]
			public virtual VahedKala Vahed {
				get { return this._Vahed; }
				set {
					var previous = _Vahed;
					this._Vahed = value;
					if (!Mercury.Framework.EntityObject.ForeignKeyInsertUpdate)
						VahedID = (_Vahed != null)? (int?)_Vahed.ID : (int?)null;
					// Vahed is validated on every assignment, ahead of the change report, and
					// again in Validate.
					base.Validate_Entity("Vahed", Vahed);
					this.OnPropertyChanged("Vahed",previous,value);
				}
			}

			[EntityPropertyInfo(Name="BahayeVahed")]
			public virtual decimal BahayeVahed {
				get { return this._BahayeVahed; }
				set {
					var previous = _BahayeVahed;
					this._BahayeVahed = value;
					this.OnPropertyChanged("BahayeVahed",previous,value);
				}
			}

			[EntityPropertyInfo(Name="BahayeVahedArzi")]
			public virtual decimal BahayeVahedArzi {
				get { return this._BahayeVahedArzi; }
				set {
					var previous = _BahayeVahedArzi;
					this._BahayeVahedArzi = value;
					this.OnPropertyChanged("BahayeVahedArzi",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Meghdar")]
			public virtual decimal Meghdar {
				get { return this._Meghdar; }
				set {
					var previous = _Meghdar;
					this._Meghdar = value;
					this.OnPropertyChanged("Meghdar",previous,value);
				}
			}

			[EntityPropertyInfo(Name="BahayeKol")]
			public virtual decimal BahayeKol {
				get { return this._BahayeKol; }
				set {
					var previous = _BahayeKol;
					this._BahayeKol = value;
					this.OnPropertyChanged("BahayeKol",previous,value);
				}
			}

			[EntityPropertyInfo(Name="BahayeKolArzi")]
			public virtual decimal BahayeKolArzi {
				get { return this._BahayeKolArzi; }
				set {
					var previous = _BahayeKolArzi;
					this._BahayeKolArzi = value;
					this.OnPropertyChanged("BahayeKolArzi",previous,value);
				}
			}

			[EntityPropertyInfo(Name="DarsadAvarez")]
			public virtual decimal DarsadAvarez {
				get { return this._DarsadAvarez; }
				set {
					var previous = _DarsadAvarez;
					this._DarsadAvarez = value;
					this.OnPropertyChanged("DarsadAvarez",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Avarez")]
			public virtual decimal Avarez {
				get { return this._Avarez; }
				set {
					var previous = _Avarez;
					this._Avarez = value;
					this.OnPropertyChanged("Avarez",previous,value);
				}
			}

			[EntityPropertyInfo(Name="DarsadMaliat")]
			public virtual decimal DarsadMaliat {
				get { return this._DarsadMaliat; }
				set {
					var previous = _DarsadMaliat;
					this._DarsadMaliat = value;
					this.OnPropertyChanged("DarsadMaliat",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Maliat")]
			public virtual decimal Maliat {
				get { return this._Maliat; }
				set {
					var previous = _Maliat;
					this._Maliat = value;
					this.OnPropertyChanged("Maliat",previous,value);
				}
			}

			[EntityPropertyInfo(Name="NoeTakhfif")]
			public virtual NoeTakhfif? NoeTakhfif {
				get { return this._NoeTakhfif; }
				set {
					var previous = _NoeTakhfif;
					this._NoeTakhfif = value;
					this.OnPropertyChanged("NoeTakhfif",previous,value);
				}
			}

			[EntityPropertyInfo(Name="TakhfifDarsadi")]
			public virtual decimal TakhfifDarsadi {
				get { return this._TakhfifDarsadi; }
				set {
					var previous = _TakhfifDarsadi;
					this._TakhfifDarsadi = value;
					this.OnPropertyChanged("TakhfifDarsadi",previous,value);
				}
			}

			[EntityPropertyInfo(Name="Takhfif")]
			public virtual decimal Takhfif {
				get { return this._Takhfif; }
				set {
					var previous = _Takhfif;
					this._Takhfif = value;
					this.OnPropertyChanged("Takhfif",previous,value);
				}
			}

			[NotMapped]
			public virtual MojoodiAnbar MojoodiAnbar {
				get { return this._MojoodiAnbar; }
				set {
					var previous = _MojoodiAnbar;
					this._MojoodiAnbar = value;
					this.OnPropertyChanged("MojoodiAnbar",previous,value);
				}
			}

			[NotMapped]
			public virtual string OnvanKala {
				get { return this._OnvanKala; }
				set {
					var previous = _OnvanKala;
					this._OnvanKala = value;
					this.OnPropertyChanged("OnvanKala",previous,value);
				}
			}

			[EntityPropertyInfo(Name="BahayeKolBaEzafatVaKosoor")]
			public virtual decimal BahayeKolBaEzafatVaKosoor {
				get { return this._BahayeKolBaEzafatVaKosoor; }
				set {
					var previous = _BahayeKolBaEzafatVaKosoor;
					this._BahayeKolBaEzafatVaKosoor = value;
					this.OnPropertyChanged("BahayeKolBaEzafatVaKosoor",previous,value);
				}
			}

			[EntityPropertyInfo(Name="KerayehHaml")]
			public virtual decimal KerayehHaml {
				get { return this._KerayehHaml; }
				set {
					var previous = _KerayehHaml;
					this._KerayehHaml = value;
					this.OnPropertyChanged("KerayehHaml",previous,value);
				}
			}

			/// <summary>
			/// The setter replaces the whole dictionary, so warnings stored in the earlier instance
			/// are no longer seen.
			/// </summary>
			public virtual Dictionary<string, string> PropertyWarnings {
				get { return propertyWarnings; }
				set { propertyWarnings = value; }
			}
		#endregion
		#region ForeignKeys
			[EntityPropertyInfo(Name="KalaID", IsForeignKeyProperty=true)]
			public virtual int? KalaID { get; set; }

			[EntityPropertyInfo(Name="VahedID", IsForeignKeyProperty=true)]
			public virtual int? VahedID { get; set; }

			[NotMapped]
			public virtual int? MojoodiAnbarID { get; set; }
		#endregion
		#region ConditionalProperties
			/// <summary>
			/// Plain cast: reading this when Sanad is not a SanadKala throws InvalidCastException,
			/// and a null Sanad gives null.
			/// </summary>
			public virtual SanadKala SanadKala {
				get { return (SanadKala)Sanad; }
			}

			public virtual bool KalaAvailable {
				get { return (this.Kala != null); }
			}

			public virtual bool VahedAvailable {
				get { return (this.Vahed != null); }
			}

			/// <summary>
			/// The numeric Available flags treat an exact zero as absent, so a line priced at zero
			/// reports false just like an unset one.
			/// </summary>
			public virtual bool BahayeVahedAvailable {
				get { return (this.BahayeVahed != 0); }
			}

			public virtual bool BahayeVahedArziAvailable {
				get { return (this.BahayeVahedArzi != 0); }
			}

			public virtual bool MeghdarAvailable {
				get { return (this.Meghdar != 0); }
			}

			public virtual bool BahayeKolAvailable {
				get { return (this.BahayeKol != 0); }
			}

			public virtual bool BahayeKolArziAvailable {
				get { return (this.BahayeKolArzi != 0); }
			}

			public virtual bool DarsadAvarezAvailable {
				get { return (this.DarsadAvarez != 0); }
			}

			public virtual bool AvarezAvailable {
				get { return (this.Avarez != 0); }
			}

			public virtual bool DarsadMaliatAvailable {
				get { return (this.DarsadMaliat != 0); }
			}

			public virtual bool MaliatAvailable {
				get { return (this.Maliat != 0); }
			}

			public virtual bool NoeTakhfifAvailable {
				get { return (this.NoeTakhfif.HasValue); }
			}

			public virtual bool TakhfifDarsadiAvailable {
				get { return (this.TakhfifDarsadi != 0); }
			}

			public virtual bool TakhfifAvailable {
				get { return (this.Takhfif != 0); }
			}

			public virtual bool MojoodiAnbarAvailable {
				get { return (this.MojoodiAnbar != null); }
			}

			/// <summary>
			/// Always true, unlike the other flags, which test for zero or null.
			/// </summary>
			public virtual bool MeghdarGhabliAvailable {
				get { return true; }
			}

			public virtual bool OnvanKalaAvailable {
				get { return (this.OnvanKala != null); }
			}

			public virtual bool BahayeKolBaEzafatVaKosoorAvailable {
				get { return (this.BahayeKolBaEzafatVaKosoor != 0); }
			}

			public virtual bool KerayehHamlAvailable {
				get { return (this.KerayehHaml != 0); }
			}
		#endregion
		
		/// <summary>
		/// A null Kala, or one whose MashmoolMaliat is anything but true, gets a rate of zero;
		/// otherwise the rate from SanadSettings is copied.
		/// </summary>
		private void CalculateDarsadMaliat(){
			this.DarsadMaliat = (this.Kala != null && this.Kala.MashmoolMaliat ==true)? ForooshgahContext.SanadSettings.DarsadMaliat : 0;
		}
		
		/// <summary>
		/// Same rule as CalculateDarsadMaliat, using MashmoolAvarez and the DarsadAvarez from the
		/// settings.
		/// </summary>
		private void CalculateDarsadAvarez(){
			this.DarsadAvarez = (this.Kala != null && this.Kala.MashmoolAvarez ==true)? ForooshgahContext.SanadSettings.DarsadAvarez : 0;
		}
		
		protected override void CalculatePropertiesPartial(string changedPropertyName) {
            if (this.DisableCalculateProperties) return;
            // Only a change of item, document, foreign unit price or quantity reaches the
            // defaults, and nothing happens until Kala is set.
            if ((changedPropertyName == "Kala") || (changedPropertyName == "Sanad")|| (changedPropertyName == "BahayeVahedArzi") || changedPropertyName == "Meghdar")
            {
                if (this.Kala != null)
                {
                    if (this.Sanad as SanadForoosh != null)
                    {
                        // On sales documents a quantity change keeps the current price; the other
                        // listed changes reprice the line from the document's NoeForoosh.
                        if (changedPropertyName != "Meghdar")
                        {
							var sanad =this.Sanad as SanadForoosh;
							// For a FactorForoosh being attached to its document while
							// AkharinGheymatForooshDarSefareshBeForoosh is off, a line whose
							// document has a nonzero ShomarehSefareshMarja keeps its price;
							// otherwise it is repriced as usual.
							if (sanad as FactorForoosh != null && changedPropertyName == "Sanad" && ForooshgahContext.SanadSettings.AkharinGheymatForooshDarSefareshBeForoosh == false)
                            {
                                if ((sanad as FactorForoosh).ShomarehSefareshMarja != 0)
                                {
                                    // Assigning the current value back leaves the price unchanged
                                    // but still runs the setter's change report.
                                    this.BahayeVahed = this.BahayeVahed;
                                }
                                else
                                {
                                    this.BahayeVahed = sanad.SetBahayeVahedBaseOnNoeForoosh(sanad.NoeForoosh, this.Kala);
                                }
                            }
                            else
                                this.BahayeVahed = sanad.SetBahayeVahedBaseOnNoeForoosh(sanad.NoeForoosh,this.Kala);
                        }
                    }
                    else if (this.Sanad as SanadKharid != null || this.Sanad as SanadAnbar != null)
                    {
                        // Any ArzID other than 1 takes this path: BahayeVahedArzi is the price in
                        // that currency and is converted through the currency's Nerkh.
                        if (this.Sanad.ArzID != 1)
                        {
                            if (changedPropertyName != "BahayeVahedArzi" && changedPropertyName != "Meghdar")
                                this.BahayeVahedArzi = ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == this.KalaID).AkharinGheymatKharidArzi;
                            // Conversion runs for FactorKharid and for any document that is not an
                            // OdatKharid with a nonzero ShomarehFactorKharidMarja; such an
                            // OdatKharid keeps its price. Example: Nerkh 50000 and BahayeVahedArzi
                            // 2.5 give BahayeVahed 125000.
                            if (this.Sanad as FactorKharid != null || ((this.Sanad as OdatKharid != null ? (((OdatKharid)this.Sanad).ShomarehFactorKharidMarja) : 0) == 0))
                                this.BahayeVahed = (ForooshgahContext.Arz.FirstOrDefault(arz => arz.ID == this.Sanad.ArzID).Nerkh) * BahayeVahedArzi;
                            // The foreign total is not rounded, unlike BahayeKol: 2.5 times 3
                            // gives 7.5.
                            this.BahayeKolArzi = this.BahayeVahedArzi * this.Meghdar;
                        }
                        else
						{
							if (changedPropertyName != "Meghdar"){
								// Warehouse documents of type 5 or 6 take the item's
								// GheymatForoosh, while other purchase or warehouse documents take
								// Gheymat; a quantity change leaves the price alone.
								if (this.Sanad as SanadAnbar != null && ((this.Sanad as SanadAnbar).NoeSanadAnbarID == 6 || (this.Sanad as SanadAnbar).NoeSanadAnbarID == 5))
                               this.BahayeVahed = this.Kala.GheymatForoosh;
							  else
							   this.BahayeVahed = this.Kala.Gheymat;
							}
						}
                    }
                    // Runs for every document type once an item is set, sales included: purchase
                    // documents use the item's VahedAnbar and all others its Vahed.
                    this.Vahed = (this.Sanad as SanadKharid != null) ? this.Kala.VahedAnbar : this.Kala.Vahed;
                }
            }
        }
		#region Methods
		 /// <summary>
		 /// Unrounded product of the foreign unit price and quantity, the same formula used in
		 /// CalculatePropertiesPartial.
		 /// </summary>
		 private void CalculateBahayeKolArzi(){
		     this.BahayeKolArzi = this.BahayeVahedArzi * this.Meghdar;
		 }

		 /// <summary>
		 /// Vahed is checked again here, so a line whose unit was never assigned through the setter
		 /// is still validated.
		 /// </summary>
		 public override void Validate() {
		     base.Validate_Entity("Vahed", Vahed);
		     base.Validate();
		 }

		 protected override void CalculateProperties(string changedPropertyName) {
		     // The base class runs first; the branches below are keyed on the changed name and
		     // form a chain: BahayeKol feeds Avarez and Maliat, which both feed
		     // BahayeKolBaEzafatVaKosoor.
		     base.CalculateProperties(changedPropertyName);
		     // Price times quantity is rounded before the discount and freight are applied, and
		     // Math.Round on decimal rounds halves to even. Example: 2.5 times 5 is 12.5, which
		     // becomes 12; with Takhfif 2 and KerayehHaml 3, BahayeKol is 13. A Vahed change
		     // counts only when the new unit is not null.
		     if ((changedPropertyName == "Vahed" && this.Vahed != null) || changedPropertyName == "BahayeVahed" || changedPropertyName == "Meghdar" || changedPropertyName == "Takhfif" || changedPropertyName == "KerayehHaml")
		         this.BahayeKol = Math.Round(this.BahayeVahed * this.Meghdar) - this.Takhfif + this.KerayehHaml;
		     // The rate multiplies the total directly, with no division by 100: BahayeKol 13 and
		     // DarsadAvarez 0.09 give Round(1.17) = 1. The branch also fires for Avarez itself,
		     // replacing a typed amount with the computed one.
		     if (changedPropertyName == "BahayeKol" || changedPropertyName == "DarsadAvarez" || changedPropertyName == "Avarez")
		         this.Avarez = Math.Round(this.BahayeKol * this.DarsadAvarez);
		     if (changedPropertyName == "BahayeKol" || changedPropertyName == "DarsadMaliat" || changedPropertyName == "Maliat")
		         this.Maliat = Math.Round(this.BahayeKol * this.DarsadMaliat);
		     // The grand total adds duties and tax to BahayeKol, which already includes the
		     // discount and freight.
		     if (changedPropertyName == "BahayeKol" || changedPropertyName == "Avarez" || changedPropertyName == "Maliat")
		         this.BahayeKolBaEzafatVaKosoor = this.BahayeKol + this.Avarez + this.Maliat;
		     if (changedPropertyName == "BahayeVahedArzi")
		         CalculateBahayeKolArzi();
		     // A new item resets both rates from the settings through CalculateDarsadAvarez and
		     // CalculateDarsadMaliat.
		     if (changedPropertyName == "Kala")
		         CalculateDarsadAvarez();
		     if (changedPropertyName == "Kala")
		         CalculateDarsadMaliat();
		 }

		 /// <summary>
		 /// ControlMojoodi setting 1 turns the check off, 2 reports shortfalls as warnings and 3 as
		 /// errors; service items and lines without an item are skipped.
		 /// </summary>
		 public virtual void ControlMojoodi() {
		     string error = null;
		     string warning = null;
		     if (this.Kala == null || this.Kala.Khedmat == true || ForooshgahContext.ValidationSettings.ControlMojoodi == 1)
		         return;

		     Kala selectedKala;
		     MojoodiAnbar mojoodiAnbar = new MojoodiAnbar();
		     // With persistence on, the item and the stock row for the document's AnbarID are read
		     // again from the context; a missing stock row gives null, which every check below
		     // reads as zero stock. Without persistence the attached Kala and a fresh MojoodiAnbar
		     // are used.
		     if (MercuryContext.Persistence) {
		         selectedKala = ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == this.KalaID);
		         mojoodiAnbar = ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi => mojoodi.KalaID == this.Kala.ID && mojoodi.AnbarID == ((SanadKala)this.Sanad).AnbarID);
		     }
		     else
		         selectedKala = this.Kala;

		     // A serial item may not exceed quantity 1 whatever the stock; it skips the plain
		     // shortfall check but not the minimum-stock one.
		     if (selectedKala.Seriali == true) {
		         if (this.Meghdar != 0 && this.Meghdar > 1)
		             error = string.Format("مقدار {0} نمی تواند از 1 بیشتر باشد.", selectedKala.Onvan);
		     }
		     else if (this.Meghdar != 0 && this.Meghdar > (mojoodiAnbar != null ? mojoodiAnbar.Mojoodi : 0) && ForooshgahContext.ValidationSettings.ControlMojoodi == 3)
		         error = string.Format("موجودی {0} کافی نیست", selectedKala.Onvan);

		     // Minimum-stock check: stock 10, Meghdar 8 and minimum 5 leave 2, which is below 5,
		     // so ContorlHadeAghalHadeAksarMojoodi 3 gives an error. The check is skipped when a
		     // shortfall error was already chosen.
		     if (error == null && this.Meghdar != 0 && (mojoodiAnbar != null ? mojoodiAnbar.Mojoodi : 0) - this.Meghdar < (decimal)selectedKala.HadeaghalMeghdarKalaDarAnbar && ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 3)
		         error = string.Format("با ثبت این سند موجودی {0} کمتر از حداقل موجودی می شود.", selectedKala.Onvan);

		     // The warning checks mirror the error checks under setting 2, so at most one message
		     // of each kind is kept per run.
		     if (this.Meghdar != 0 && this.Meghdar > (mojoodiAnbar != null ? mojoodiAnbar.Mojoodi : 0) && ForooshgahContext.ValidationSettings.ControlMojoodi == 2)
		         warning = string.Format("موجودی {0} کافی نیست", selectedKala.Onvan);

		     if (warning == null && this.Meghdar != 0 && (mojoodiAnbar != null ? mojoodiAnbar.Mojoodi : 0) - this.Meghdar < (decimal)this.Kala.HadeaghalMeghdarKalaDarAnbar && ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 2)
		         warning = string.Format("با ثبت این سند موجودی {0} کمتر از حداقل موجودی می شود.", selectedKala.Onvan);

		     // Both calls run on every pass that gets this far, so a warning from an earlier run
		     // is removed when none applies now.
		     SetPropertyError("Meghdar", error);
		     SetPropertyWarning("Meghdar", warning);
		 }

		 /// <summary>
		 /// Applies only to RadifFactorKharid and RadifBargashtAzForoosh lines. MojoodiAnbar must
		 /// already be set, because it is read here without being loaded.
		 /// </summary>
		 public virtual void ControlHadeAksrMojoodi() {
		     if (this is RadifFactorKharid || this is RadifBargashtAzForoosh) {
		         if (ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 2 || ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 3) {
		             // The maximum is scaled by ZaribTabdilVahed: maximum 10 and factor 12 allow
		             // 120, so stock 100 plus Meghdar 30 exceeds it, while 20 reaches it exactly
		             // and passes.
		             if (this.Meghdar + this.MojoodiAnbar.Mojoodi > (decimal)(this.Kala.HadeaksarMeghdarKalaDarAnbar * this.Kala.ZaribTabdilVahed)) {
		                 string message = string.Format("موجودی {0} بیشتر از حداکثر موجودی کالا  می شود.", this.Kala.Onvan);
		                 if (ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 2)
		                     SetPropertyWarning("Meghdar", message);
		                 else
		                     SetPropertyError("Meghdar", message);
		             }
		             else {
		                 // With no overflow, a null message is passed for the kind in use; the
		                 // other kind is not called.
		                 if (ForooshgahContext.ValidationSettings.ContorlHadeAghalHadeAksarMojoodi == 2)
		                     SetPropertyWarning("Meghdar", null);
		                 else
		                     SetPropertyError("Meghdar", (string)null);
		             }
		         }
		     }
		 }

		 /// <summary>
		 /// A null warning removes the key and any other text replaces the earlier warning, so each
		 /// property holds at most one.
		 /// </summary>
		 public virtual void SetPropertyWarning(string propertyName, string warning) {
		     if (warning == null)
		         PropertyWarnings.Remove(propertyName);
		     else
		         PropertyWarnings[propertyName] = warning;
		 }

		 public override void CustomValidate() {
		     base.CustomValidate();
		     // Unless RadifFactorWithOnvanKala is on, a null or zero KalaID is reported as an
		     // error.
		     if (ForooshgahContext.SanadSettings.RadifFactorWithOnvanKala == false) {
		         if (this.KalaID == 0 || !this.KalaID.HasValue)
		             SetPropertyError("KalaID", "کالا نمیتواند خالی باشد.");
		     }

		     // Validate_Decimal runs when Meghdar has no error, when its error is "Required", or
		     // when it is the Persian required message and the quantity is nonzero. Any other
		     // Meghdar error, such as a stock message from ControlMojoodi, is left as it is.
		     if (propertyErrors.Any(pair => pair.Key == "Meghdar")) {
		         if (propertyErrors.Any(pair => pair.Key == "Meghdar" && pair.Value == "Required"))
		             base.Validate_Decimal("Meghdar", this.Meghdar);
		         else if (propertyErrors.Any(pair => pair.Key == "Meghdar" && (pair.Value == "Required" || pair.Value == "اجباری است")) && this.Meghdar != 0)
		             base.Validate_Decimal("Meghdar", this.Meghdar);
		     }
		     else if (this.Meghdar == 0 || !propertyErrors.Any(pair => pair.Key == "Meghdar"))
		         base.Validate_Decimal("Meghdar", this.Meghdar);

		     // An existing negative-quantity error is rechecked against the current value and
		     // cleared once Meghdar is zero or more; this block never adds that error when none is
		     // present.
		     if (!propertyErrors.Any(pair => pair.Key == "Meghdar" && pair.Value == "Required")) {
		         if (PropertyErrors.Any(pair => pair.Key == "Meghdar" && pair.Value == "مقدار نمی تواند منفی باشد"))
		             SetPropertyError("Meghdar", this.Meghdar < 0 ? "مقدار نمی تواند منفی باشد" : null);
		     }

		     // Unless BahayeVahed already has a required error, it is set to the negative-price
		     // message or to null according to the current price.
		     if (!PropertyErrors.Any(pair => pair.Key == "BahayeVahed" && (pair.Value == "Required" || pair.Value == "اجباری است")))
		         SetPropertyError("BahayeVahed", this.BahayeVahed < 0 ? "بهای واحد نمی تواند منفی باشد" : null);
		 }
		#endregion
	}
}
