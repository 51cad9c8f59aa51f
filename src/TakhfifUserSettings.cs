/*
 * Stores discount settings derived from Parameters: a maximum discount as an Int32 and a nullable
 * switch for checking it. The entity is declared with HasKey = false, so it defines no ID of its
 * own.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region TakhfifUserSettings

    /// <summary>
    /// HasKey = false, and unlike the other classes there is no ID or Identifier override.
    /// </summary>
    [EntityInfo(Name = "TakhfifUserSettings", HasKey = false)]
    public class TakhfifUserSettings : Parameters
    {
        public TakhfifUserSettings()
            : base()
        {
        }

        #region Properties

        /// <summary>
        /// An integer maximum, so fractional limits cannot be stored here.
        /// </summary>
        private Int32 _MaxTakhfif;
        [EntityPropertyInfo(Name = "MaxTakhfif")]
        public virtual Int32 MaxTakhfif
        {
            get { return _MaxTakhfif; }
            set
            {
                object oldValue = _MaxTakhfif;
                _MaxTakhfif = value;
                OnPropertyChanged("MaxTakhfif", oldValue, value);
            }
        }

        private Boolean? _ControlMaxTakhfif;
        [EntityPropertyInfo(Name = "ControlMaxTakhfif")]
        public virtual Boolean? ControlMaxTakhfif
        {
            get { return _ControlMaxTakhfif; }
            set
            {
                object oldValue = _ControlMaxTakhfif;
                _ControlMaxTakhfif = value;
                OnPropertyChanged("ControlMaxTakhfif", oldValue, value);
            }
        }

        #endregion Properties

        #region Relational Properties

        public virtual Boolean MaxTakhfifAvailable
        {
            get
            {
                // A limit of 0 reads the same as not set.
                return (MaxTakhfif != 0);
            }
        }

        public virtual Boolean ControlMaxTakhfifAvailable
        {
            get
            {
                // Only null counts as missing. An explicit false still reports as available.
                return ControlMaxTakhfif.HasValue;
            }
        }

        #endregion Relational Properties
    }
    #endregion
}
