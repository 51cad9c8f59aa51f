/*
 * Holds three settings on a `Parameters` subclass declared with `HasKey=false`: two ints and a
 * nullable date. Each setter first reads the old value, then stores the new one, then calls
 * `OnPropertyChanged` with the name, the old value and the new value. The `Available` properties
 * report whether each value differs from its type default. The constructor seeds the date from
 * `EntityObject.DefaultDate`.
 */
using System;
namespace Forooshgah
{
    using Mercury.Framework;

    #region Entity MaliStates
    [EntityInfo(Name="MaliStates", HasKey=false)]
    public class MaliStates : Parameters
    {
        private int _SalMaliJari;
        /// <summary>
        /// سال مالی جاری
        /// </summary>
        [EntityPropertyInfo(Name="SalMaliJari")]
        public virtual int SalMaliJari
        {
            get
            {
                return this._SalMaliJari;
            }
            set
            {
                // The old value is read before the write so the notification can carry both
                // values. There is no equality check, so assigning the same value again still
                // raises a notification.
                var _oldValue = this._SalMaliJari;
                this._SalMaliJari = value;
                this.OnPropertyChanged("SalMaliJari", _oldValue, value);
            }
        }

        private DateTime? _TarikhAkharinSanadMali;

        [EntityPropertyInfo(Name = "TarikhAkharinSanadMali")]
        public virtual DateTime? TarikhAkharinSanadMali
        {
            get
            {
                return this._TarikhAkharinSanadMali;
            }
            set
            {
                var _oldValue = this._TarikhAkharinSanadMali;
                this._TarikhAkharinSanadMali = value;
                this.OnPropertyChanged("TarikhAkharinSanadMali", _oldValue, value);
            }
        }

        private int _DorehMaliFaal;

        [EntityPropertyInfo(Name = "DorehMaliFaal")]
        public virtual int DorehMaliFaal
        {
            get
            {
                return this._DorehMaliFaal;
            }
            set
            {
                var _oldValue = this._DorehMaliFaal;
                this._DorehMaliFaal = value;
                this.OnPropertyChanged("DorehMaliFaal", _oldValue, value);
            }
        }

        public virtual bool SalMaliJariAvailable
        {
            get
            {
                // False when the value is 0, the int default, so a stored 0 reads the same as a
                // value that was never set.
                return this.SalMaliJari != default(int);
            }
        }

        public virtual bool TarikhAkharinSanadMaliAvailable
        {
            get
            {
                // Only null counts as missing here; any assigned date, including
                // `DateTime.MinValue`, reports true.
                return this.TarikhAkharinSanadMali != null;
            }
        }

        public virtual bool DorehMaliFaalAvailable
        {
            get
            {
                return this.DorehMaliFaal != default(int);
            }
        }
        public MaliStates()
        {
            // Only a non-null `DefaultDate` is copied. The assignment goes through the setter, so
            // `OnPropertyChanged` fires during construction with null as the old value.
            if(EntityObject.DefaultDate != null)
            {
                this.TarikhAkharinSanadMali = EntityObject.DefaultDate;
            }
        }
    }
    #endregion
}
