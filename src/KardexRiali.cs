/*
 * Holds one row of per-item entries with a Tarikh string, an OnvanNoeSanad string and three int
 * amounts, declared as entity KardexRiali over the view KardexRialiView. It follows the same
 * pattern as Kardex. Each setter stores the new value and then calls OnPropertyChanged with the
 * name, the old value and the new value. Each Available flag compares its property with null or 0,
 * and Identifier is ID as text. JamKol is not computed from Tedad and Fee here; it is assigned
 * like the others.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name = "KardexRiali", View = "KardexRialiView")]
    public class KardexRiali : EntityObject
    {
        #region Fields

        private int _ID;
        private int _KalaID;
        /// <summary>
        /// Tarikh is kept as a string with no parsing or format check. Any text, or null, is stored
        /// exactly as given.
        /// </summary>
        private string _Tarikh;
        private string _OnvanNoeSanad;
        private int _Tedad;
        private int _Fee;
        private int _JamKol;

        #endregion


        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // Capturing old before the write lets handlers see both values. Setting Fee from
                // 100 to 100 still raises the notification, because no equality check is made.
                var old = _ID;
                _ID = value;

                OnPropertyChanged("ID", old, value);
            }
        }

        [EntityPropertyInfo(Name = "KalaID")]
        public virtual int KalaID
        {
            get { return _KalaID; }
            set
            {
                var old = _KalaID;
                _KalaID = value;

                OnPropertyChanged("KalaID", old, value);
            }
        }

        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual string Tarikh
        {
            get { return _Tarikh; }
            set
            {
                var old = _Tarikh;
                _Tarikh = value;

                OnPropertyChanged("Tarikh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "OnvanNoeSanad")]
        public virtual string OnvanNoeSanad
        {
            get { return _OnvanNoeSanad; }
            set
            {
                var old = _OnvanNoeSanad;
                _OnvanNoeSanad = value;

                OnPropertyChanged("OnvanNoeSanad", old, value);
            }
        }

        [EntityPropertyInfo(Name = "Tedad")]
        public virtual int Tedad
        {
            get { return _Tedad; }
            set
            {
                var old = _Tedad;
                _Tedad = value;

                OnPropertyChanged("Tedad", old, value);
            }
        }

        [EntityPropertyInfo(Name = "Fee")]
        public virtual int Fee
        {
            get { return _Fee; }
            set
            {
                var old = _Fee;
                _Fee = value;

                OnPropertyChanged("Fee", old, value);
            }
        }

        [EntityPropertyInfo(Name = "JamKol")]
        public virtual int JamKol
        {
            get { return _JamKol; }
            set
            {
                var old = _JamKol;
                _JamKol = value;

                OnPropertyChanged("JamKol", old, value);
            }
        }

        #region Availability

        /// <summary>
        /// A zero value means unavailable. Tedad 0 gives TedadAvailable false, and Tedad 1 gives
        /// true. Negative amounts count as available.
        /// </summary>
        public virtual bool KalaIDAvailable
        {
            get { return KalaID != default(int); }
        }

        public virtual bool TarikhAvailable
        {
            get { return Tarikh != null; }
        }

        public virtual bool OnvanNoeSanadAvailable
        {
            get { return OnvanNoeSanad != null; }
        }

        public virtual bool TedadAvailable
        {
            get { return Tedad != default(int); }
        }

        public virtual bool FeeAvailable
        {
            get { return Fee != default(int); }
        }

        public virtual bool JamKolAvailable
        {
            get { return JamKol != default(int); }
        }

        #endregion

        #region Identifier

        /// <summary>
        /// The ID of a new, unstored instance is 0, so Identifier returns "0" until ID is set.
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        #endregion
    }
}
