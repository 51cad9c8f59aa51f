/*
 * Holds one row of decimal figures for SoodZyan; its mapping names SoodZyanView as the view. Each
 * property pairs a private backing field with a setter. The setter saves the prior value, stores
 * the new one and passes both to OnPropertyChanged under the property's name. Each figure has a
 * matching Available flag that reports whether it is non-zero. Identifier renders ID as text. No
 * property is computed from another: every figure holds whatever is loaded or assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Mercury.Framework;
using Mercury.Framework.OPath;
using Mercury.Framework.OPath.Objects;
using Mercury.Framework.OPath.Operands;
using Mercury.Framework.OPath.Operators;

namespace Forooshgah
{
    /// <summary>
    /// EntityInfo sets View as well as Name. The class has no foreign keys or navigation
    /// properties, only an identity ID and decimal figures.
    /// </summary>
    [EntityInfo(Name = "SoodZyan", View = "SoodZyanView")]
    public class SoodZyan : EntityObject
    {

        #region ID
        private int _ID;
        /// <summary>
        /// ID is marked as the identifier, as a database identity column and as Required, and it
        /// overrides the base EntityObject member.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            // The setter raises OnPropertyChanged even when the new value equals the old one, so
            // assigning 5 over 5 still reports a change from 5 to 5.
            set
            {
                var old = _ID;
                _ID = value;
                OnPropertyChanged("ID", old, value);
            }
        }
        #endregion ID
        #region NakhalesForoosh
        /// <summary>
        /// The backing field starts at 0m, so before any load or assignment NakhalesForoosh reads 0
        /// and NakhalesForooshAvailable is false.
        /// </summary>
        private decimal _NakhalesForoosh;
        [EntityPropertyInfo(Name = "NakhalesForoosh")]
        public virtual decimal NakhalesForoosh
        {
            get { return _NakhalesForoosh; }
            set
            {
                // The old value is captured before the field is overwritten; reading it afterwards
                // would hand OnPropertyChanged the same value twice.
                var old = _NakhalesForoosh;
                _NakhalesForoosh = value;
                OnPropertyChanged("NakhalesForoosh", old, value);
            }
        }
        #endregion NakhalesForoosh
        #region KhalesForoosh
        /// <summary>
        /// KhalesForoosh and the figures below have the same shape as NakhalesForoosh: a private
        /// decimal field, an EntityPropertyInfo naming the mapped property, and a setter that
        /// reports changes.
        /// </summary>
        private decimal _KhalesForoosh;
        [EntityPropertyInfo(Name = "KhalesForoosh")]
        public virtual decimal KhalesForoosh
        {
            get { return _KhalesForoosh; }
            set
            {
                var old = _KhalesForoosh;
                _KhalesForoosh = value;
                // The string passed here must match both the EntityPropertyInfo Name and the
                // property name; if it differed, the change would be reported under another name.
                OnPropertyChanged("KhalesForoosh", old, value);
            }
        }
        #endregion KhalesForoosh
        #region MaliatForoosh
        /// <summary>
        /// MaliatForoosh, like every figure here, is decimal rather than decimal?, so the type has
        /// no null state and an unset value looks the same as 0.
        /// </summary>
        private decimal _MaliatForoosh;
        [EntityPropertyInfo(Name = "MaliatForoosh")]
        public virtual decimal MaliatForoosh
        {
            get { return _MaliatForoosh; }
            set
            {
                var old = _MaliatForoosh;
                _MaliatForoosh = value;
                OnPropertyChanged("MaliatForoosh", old, value);
            }
        }
        #endregion MaliatForoosh
        #region AvarezForoosh
        private decimal _AvarezForoosh;
        [EntityPropertyInfo(Name = "AvarezForoosh")]
        public virtual decimal AvarezForoosh
        {
            get { return _AvarezForoosh; }
            set
            {
                var old = _AvarezForoosh;
                _AvarezForoosh = value;
                OnPropertyChanged("AvarezForoosh", old, value);
            }
        }
        #endregion AvarezForoosh
        #region HazinehAmiliati
        private decimal _HazinehAmiliati;
        [EntityPropertyInfo(Name = "HazinehAmiliati")]
        public virtual decimal HazinehAmiliati
        {
            get { return _HazinehAmiliati; }
            set
            {
                var old = _HazinehAmiliati;
                _HazinehAmiliati = value;
                OnPropertyChanged("HazinehAmiliati", old, value);
            }
        }
        #endregion HazinehAmiliati
        #region KharidKhales
        /// <summary>
        /// decimal holds base-10 amounts exactly, so 0.1m + 0.2m is exactly 0.3m, which is not true
        /// of double.
        /// </summary>
        private decimal _KharidKhales;
        [EntityPropertyInfo(Name = "KharidKhales")]
        public virtual decimal KharidKhales
        {
            get { return _KharidKhales; }
            set
            {
                var old = _KharidKhales;
                _KharidKhales = value;
                OnPropertyChanged("KharidKhales", old, value);
            }
        }
        #endregion KharidKhales
        #region RialAvalDoreh
        private decimal _RialAvalDoreh;
        [EntityPropertyInfo(Name = "RialAvalDoreh")]
        public virtual decimal RialAvalDoreh
        {
            get { return _RialAvalDoreh; }
            set
            {
                var old = _RialAvalDoreh;
                _RialAvalDoreh = value;
                OnPropertyChanged("RialAvalDoreh", old, value);
            }
        }
        #endregion RialAvalDoreh
        #region MojoodiKalayePayanDoreh
        /// <summary>
        /// Negative values are accepted; no setter in this class checks sign or range.
        /// </summary>
        private decimal _MojoodiKalayePayanDoreh;
        [EntityPropertyInfo(Name = "MojoodiKalayePayanDoreh")]
        public virtual decimal MojoodiKalayePayanDoreh
        {
            get { return _MojoodiKalayePayanDoreh; }
            set
            {
                var old = _MojoodiKalayePayanDoreh;
                _MojoodiKalayePayanDoreh = value;
                OnPropertyChanged("MojoodiKalayePayanDoreh", old, value);
            }
        }
        #endregion MojoodiKalayePayanDoreh
        #region MojoodiKalayeAmadehBarayForoosh
        private decimal _MojoodiKalayeAmadehBarayForoosh;
        [EntityPropertyInfo(Name = "MojoodiKalayeAmadehBarayForoosh")]
        public virtual decimal MojoodiKalayeAmadehBarayForoosh
        {
            get { return _MojoodiKalayeAmadehBarayForoosh; }
            set
            {
                var old = _MojoodiKalayeAmadehBarayForoosh;
                _MojoodiKalayeAmadehBarayForoosh = value;
                OnPropertyChanged("MojoodiKalayeAmadehBarayForoosh", old, value);
            }
        }
        #endregion MojoodiKalayeAmadehBarayForoosh
        #region BahayeTamamShodehKalayeForooshRafte
        /// <summary>
        /// This name is repeated word for word in the field, the attribute and the
        /// OnPropertyChanged string, so a rename must change all three together.
        /// </summary>
        private decimal _BahayeTamamShodehKalayeForooshRafte;
        [EntityPropertyInfo(Name = "BahayeTamamShodehKalayeForooshRafte")]
        public virtual decimal BahayeTamamShodehKalayeForooshRafte
        {
            get { return _BahayeTamamShodehKalayeForooshRafte; }
            set
            {
                var old = _BahayeTamamShodehKalayeForooshRafte;
                _BahayeTamamShodehKalayeForooshRafte = value;
                OnPropertyChanged("BahayeTamamShodehKalayeForooshRafte", old, value);
            }
        }
        #endregion BahayeTamamShodehKalayeForooshRafte
        #region SoodNakhales
        /// <summary>
        /// SoodNakhales, SoodAmaliate and SoodKhales are stored values like the rest; nothing in
        /// this class derives them from the other figures.
        /// </summary>
        private decimal _SoodNakhales;
        [EntityPropertyInfo(Name = "SoodNakhales")]
        public virtual decimal SoodNakhales
        {
            get { return _SoodNakhales; }
            set
            {
                var old = _SoodNakhales;
                _SoodNakhales = value;
                OnPropertyChanged("SoodNakhales", old, value);
            }
        }
        #endregion SoodNakhales
        #region SoodAmaliate
        private decimal _SoodAmaliate;
        [EntityPropertyInfo(Name = "SoodAmaliate")]
        public virtual decimal SoodAmaliate
        {
            get { return _SoodAmaliate; }
            set
            {
                var old = _SoodAmaliate;
                _SoodAmaliate = value;
                OnPropertyChanged("SoodAmaliate", old, value);
            }
        }
        #endregion SoodAmaliate
        #region SoodKhales
        private decimal _SoodKhales;
        [EntityPropertyInfo(Name = "SoodKhales")]
        public virtual decimal SoodKhales
        {
            get { return _SoodKhales; }
            set
            {
                var old = _SoodKhales;
                _SoodKhales = value;
                OnPropertyChanged("SoodKhales", old, value);
            }
        }
        #endregion SoodKhales

        /// <summary>
        /// Each Available flag is true for any non-zero value, including negatives: -250m gives
        /// true. Both 0m and 0.00m give false, because decimal equality ignores trailing zeros.
        /// </summary>
        public virtual bool NakhalesForooshAvailable { get { return NakhalesForoosh != 0; } }
        public virtual bool KhalesForooshAvailable { get { return KhalesForoosh != 0; } }
        public virtual bool MaliatForooshAvailable { get { return MaliatForoosh != 0; } }
        public virtual bool AvarezForooshAvailable { get { return AvarezForoosh != 0; } }
        public virtual bool HazinehAmiliatiAvailable { get { return HazinehAmiliati != 0; } }
        public virtual bool KharidKhalesAvailable { get { return KharidKhales != 0; } }
        public virtual bool RialAvalDorehAvailable { get { return RialAvalDoreh != 0; } }
        public virtual bool MojoodiKalayePayanDorehAvailable { get { return MojoodiKalayePayanDoreh != 0; } }
        public virtual bool MojoodiKalayeAmadehBarayForooshAvailable { get { return MojoodiKalayeAmadehBarayForoosh != 0; } }
        public virtual bool BahayeTamamShodehKalayeForooshRafteAvailable { get { return BahayeTamamShodehKalayeForooshRafte != 0; } }
        public virtual bool SoodNakhalesAvailable { get { return SoodNakhales != 0; } }
        public virtual bool SoodAmaliateAvailable { get { return SoodAmaliate != 0; } }
        /// <summary>
        /// The flags are get-only and carry no EntityPropertyInfo, unlike the figures they test.
        /// </summary>
        public virtual bool SoodKhalesAvailable { get { return SoodKhales != 0; } }

        /// <summary>
        /// Identifier is ID turned into text with ToString, so ID 42 gives "42", and while ID is
        /// still 0 it gives "0".
        /// </summary>
        public override string Identifier { get { return ID.ToString(); } }
    }
}
