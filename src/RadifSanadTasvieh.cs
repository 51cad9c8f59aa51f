/*
 * Models one settlement line that ties an amount to a goods invoice, Factor, inside a
 * SanadTasvieh. A Factor change notification fills the amount with the invoice's remaining
 * balance. If the settlement has no counterparty yet, it also takes the invoice's customer or
 * supplier. ValidateSemantics caps the amount at that balance, and read-only properties mirror the
 * invoice's number, date, total and balance.
 */
namespace Forooshgah {
	using Mercury.Framework;
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[EntityInfo(Name="RadifSanadTasvieh")]
	public class RadifSanadTasvieh : RadifSanadVojooh {
		private SanadKala _Factor;
		private decimal _MablaghTasviehAinFactor;

		public RadifSanadTasvieh() {
		}

		/// <summary>
		/// Every notified name is passed on to the base after this step. Picking an invoice always
		/// overwrites a typed amount with the balance: Mandeh 4500 gives MablaghTasviehAinFactor
		/// 4500.
		/// </summary>
		public override void OnPropertyChanged(string name) {
            if (name == "Factor" && this.Factor != null){
				// Nothing is filled in when Factor is cleared to null.
				this.MablaghTasviehAinFactor = this.Factor.Mandeh;
				// An existing counterparty is never replaced, and Sanad must be a SanadTasvieh or
				// the cast throws.
				if(this.Sanad!=null && ((SanadTasvieh)this.Sanad).TarafMoghabel == null)
                {
				    // GetType().BaseType is only the direct parent, so only invoice classes that
				    // derive directly from SanadForoosh or SanadKharid supply a counterparty;
				    // other types leave it empty.
				    if (this.Factor.GetType().BaseType == typeof(SanadForoosh))
				        ((SanadTasvieh)this.Sanad).TarafMoghabel = ((SanadForoosh)(this.Factor)).Moshtari;
				    else if(this.Factor.GetType().BaseType == typeof(SanadKharid))
                        ((SanadTasvieh)this.Sanad).TarafMoghabel = ((SanadKharid)(this.Factor)).TaminKonandeh;
                }
            }
			base.OnPropertyChanged(name);
		}

		public override void ValidateSemantics() {
			base.ValidateSemantics();
			// The amount settled against an invoice may not exceed its outstanding balance. An
			// equal amount is allowed. No error is set here when Factor is not set.
			SetPropertyError("MablaghTasviehAinFactor", this.Factor != null && this.MablaghTasviehAinFactor > this.Factor.Mandeh ? "مبلغ تسویه این فاکتور از مانده فاکتور نمی تواند بیشتر باشد." : null);
		}
		#region Properties
			[EntityPropertyInfo(Name="Factor", ManyToOneColumns="FactorID", OwnerRelation=true)]
			public virtual SanadKala Factor {
				get { return this._Factor; }
				set {
					var previous = _Factor;
					this._Factor = value;
					// FactorID follows the object only while the static ForeignKeyInsertUpdate
					// flag is off.
					if (!Mercury.Framework.EntityObject.ForeignKeyInsertUpdate)
						FactorID = (_Factor != null)? (int?)_Factor.ID : (int?)null;
					this.OnPropertyChanged("Factor",previous,value);
				}
			}

			[EntityPropertyInfo(Name="MablaghTasviehAinFactor")]
			public virtual decimal MablaghTasviehAinFactor {
				get { return this._MablaghTasviehAinFactor; }
				set {
					var previous = _MablaghTasviehAinFactor;
					this._MablaghTasviehAinFactor = value;
					this.OnPropertyChanged("MablaghTasviehAinFactor",previous,value);
				}
			}

		#endregion
		#region ForeignKeys
			[EntityPropertyInfo(Name="FactorID", IsForeignKeyProperty=true, OwnerRelation=true)]
			public virtual int? FactorID { get; set; }

		#endregion
		#region RelatedObjects
			/// <summary>
			/// Each mirrored field reads through Factor and falls back to 0 or null when no invoice
			/// is set.
			/// </summary>
			[ManyToOneProperty("Factor", "ShomarehSanad")]
			[NotMapped]
			public virtual int ShomarehFactor {
				get { return Factor == null ? 0 : Factor.ShomarehSanad; }
			}
			[ManyToOneProperty("Factor", "Tarikh")]
			[NotMapped]
			public virtual DateTime? TarikhFactor {
				get { return Factor == null ? (DateTime?)null : Factor.Tarikh; }
			}
			[ManyToOneProperty("Factor", "SarJam")]
			[NotMapped]
			public virtual decimal MablaghFactor {
				get { return Factor == null ? 0 : Factor.SarJam; }
			}
			[ManyToOneProperty("Factor", "Mandeh")]
			[NotMapped]
			public virtual decimal MandehFactor {
				get { return Factor == null ? 0 : Factor.Mandeh; }
			}

		#endregion
		#region ConditionalProperties

			public virtual SanadTasvieh SanadTasvieh {
				get { return (SanadTasvieh)Sanad; }
			}

			public virtual bool FactorAvailable {
				get { return (this.Factor != null); }
			}

			/// <summary>
			/// A zero amount counts as unavailable, the same as an unset one.
			/// </summary>
			public virtual bool MablaghTasviehAinFactorAvailable {
				get { return (this.MablaghTasviehAinFactor != 0); }
			}
		#endregion
	}
}
