/*
 * Models a sales pro-forma invoice. The Factor command turns it into a FactorForoosh by copying
 * its rows, keeping each row's quantity as MeghdarDarPishFactor, and recording the pro-forma
 * number on the new invoice. It keeps its own number counter and can reprice its rows by sale
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Commons.Foundation;
using Mercury.Framework;
using Commons.Reactive;

namespace Forooshgah
{
	[EntityInfo(Name="PishFactorForoosh")]
	public  class PishFactorForoosh : SanadForoosh
	{
		public override void AfterCreation()
		{
			base.AfterCreation();
			this.NoeSanad=Forooshgah.NoeSanad.PishFactor;
		}
		[Command]
		public virtual FactorForoosh Factor()
		{
			FactorForoosh factor = new FactorForoosh();
			factor.AfterCreation();
			// The callback runs for each copied row pair, storing the pro-forma quantity on the
			// invoice row.
			this.Copy<RadifPishFactorForoosh, RadifFactorForoosh>(factor, this, (source, target) =>
			{
				target.MeghdarDarPishFactor = source.Meghdar;
			});		
			
			factor.ShomarehPishFactorMarja = this.ShomarehSanad;
			
			return factor;
		}


        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            return sanadStates.AkharinShomarehPishFactorForoosh;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
           sanadStates.AkharinShomarehPishFactorForoosh = value;
        }
 
		/// <summary>
		/// As with the payment rows, this list can be set only while it is still unread and unset,
		/// and the base receives it filtered to RadifSanadForoosh.
		/// </summary>
		public virtual EList<RadifPishFactorForoosh> Radifha
		{
						get
						{
							return _Radifha ?? (_Radifha = base.Radifha.Cast<RadifPishFactorForoosh>(true));
						}
						set 
						{
							if (this._Radifha != null) throw new ApplicationException("This property isn't updatable after initialization");
							this._Radifha = value;
							
							base.Radifha = this._Radifha.OfType<RadifSanadForoosh>(false);
							OnCollectionChanged("Radifha", Radifha);
						}
		}
		private EList<RadifPishFactorForoosh> _Radifha;


		/// <summary>
		/// Loads customer, warehouse, sale type, rows, and each row's goods and unit in one fetch.
		/// </summary>
		[FetchPath]
        public new static List<string> GetFetchPath()
        {
            return new List<string> {
					nameof(PersistentRadifha),
					nameof(Moshtari),
					nameof(Anbar),
					nameof(NoeForoosh),
					nameof(PersistentRadifha) + "." + nameof(Kala),
					nameof(PersistentRadifha) + "." + nameof(RadifSanadKala.Vahed)
					};
        }



        /// <summary>
        /// Sets each row's unit price from the current NoeForoosh and the row's goods, then returns
        /// this document.
        /// </summary>
        public virtual PishFactorForoosh SetBahayeVahed()
        {
            this.Radifha.ForEach(radifSanad =>
            {
                radifSanad.BahayeVahed = this.SetBahayeVahedBaseOnNoeForoosh(this.NoeForoosh, radifSanad.Kala);
            });
            return this;
        }
	}
}
