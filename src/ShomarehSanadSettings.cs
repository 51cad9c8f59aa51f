/*
 * Holds a number range from AzShomarehSanad to TaShomarehSanad, with a ManualRange switch.
 * Validate requires the range to be ordered and, when the stored settings have ManualRange on, at
 * least 1000000 wide. Before persisting while ForooshgahContext.Rahandazi is true, it resets every
 * last-number counter in SanadStates to AzShomarehSanad and saves them in a separate session.
 */
namespace Forooshgah
{
    using Mercury.Framework;
    using Commons.Foundation;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="ShomarehSanadSettings", HasKey=false)]
    public class ShomarehSanadSettings : Parameters
    {
        /// <summary>
        /// ManualRange starts as false, so ManualRangeAvailable is true until the property is
        /// explicitly set to null.
        /// </summary>
        private bool? _ManualRange = false;
        private int _AzShomarehSanad;
        private int _TaShomarehSanad;



        /// <summary>
        /// 
        /// </summary>
        public override void BeforePersist()
        {
            base.BeforePersist();
            // Outside Rahandazi the counters are not touched here, and only base.BeforePersist
            // runs.
            if(ForooshgahContext.Rahandazi)
            {
                var sanadStates = ForooshgahContext.SanadStates;
                // All fifteen counters get the same starting value; for example, an
                // AzShomarehSanad of 1000 sets each AkharinShomareh value to 1000.
                sanadStates.AkharinShomarehSanad = AzShomarehSanad;
                sanadStates.AkharinShomarehFactor = AzShomarehSanad;
                sanadStates.AkharinShomarehSanadTasvieh = AzShomarehSanad;
                sanadStates.AkharinShomarehDaryaft = AzShomarehSanad;
                sanadStates.AkharinShomarehSanadHesabSandooghdar = AzShomarehSanad;
                sanadStates.AkharinShomarehPardakht = AzShomarehSanad;
                sanadStates.AkharinShomarehSanadMaliat = AzShomarehSanad;
                sanadStates.AkharinShomarehFactorForoosh = AzShomarehSanad;
                sanadStates.AkharinShomarehPishFactorForoosh = AzShomarehSanad;
                sanadStates.AkharinShomarehBargashtAzForoosh = AzShomarehSanad;
                sanadStates.AkharinShomarehFactorKharid = AzShomarehSanad;
                sanadStates.AkharinShomarehOdatKharid = AzShomarehSanad;
                sanadStates.AkharinShomarehSanadAnbarGardani = AzShomarehSanad;
                sanadStates.AkharinShomarehSanadAnbar = AzShomarehSanad;
                sanadStates.AkharinShomarehSefaresh = AzShomarehSanad;
                // SaveStates runs through a newly created SessionHandler, so the counters are
                // written in a session of their own rather than the one persisting these settings.
                using(var sessionHandler = new SessionHandler(false, false, false, false, false))
                {
                    sessionHandler.Session.SaveStates(sanadStates);
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="ManualRange")]
        [DefaultValue(false)]
        public virtual bool? ManualRange
        {
            get{ return _ManualRange;}
            set
            {
                var oldValue = _ManualRange;
                _ManualRange = value;
                OnPropertyChanged("ManualRange", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="AzShomarehSanad")]
        public virtual int AzShomarehSanad
        {
            get{ return _AzShomarehSanad;}
            set
            {
                var oldValue = _AzShomarehSanad;
                _AzShomarehSanad = value;
                OnPropertyChanged("AzShomarehSanad", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="TaShomarehSanad")]
        public virtual int TaShomarehSanad
        {
            get{ return _TaShomarehSanad;}
            set
            {
                var oldValue = _TaShomarehSanad;
                _TaShomarehSanad = value;
                OnPropertyChanged("TaShomarehSanad", oldValue, value);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual bool ManualRangeAvailable
        {
            get{ return ManualRange != null;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool AzShomarehSanadAvailable
        {
            get{ return AzShomarehSanad != 0;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool TaShomarehSanadAvailable
        {
            get{ return TaShomarehSanad != 0;}
        }
        /// <summary>
        /// 
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            // Passing null clears the error, so a corrected range removes it. A Ta of 3 with an Az
            // of 5 fails, while equal values pass.
            this.SetPropertyError("AzShomarehSanad",TaShomarehSanad < AzShomarehSanad ? "'از شماره' نمی تواند از 'تا شماره' بیشتر باشد" : null);
            // This reads ManualRange from ForooshgahContext.ShomarehSanadSettings rather than from
            // this instance, and it runs only while propertyErrors is empty. For example, Az 1 and
            // Ta 500000 differ by 499999, which is below 1000000 and sets the error; Ta 1000001
            // differs by exactly 1000000 and passes.
            if(propertyErrors.Count == 0 && ForooshgahContext.ShomarehSanadSettings.ManualRange == true)
                this.SetPropertyError("AzShomarehSanad",TaShomarehSanad - AzShomarehSanad < 1000000 ? "اختلاف از و تا نمی تواند از 1000000 کمتر باشد" : null);
        }
    }
}
