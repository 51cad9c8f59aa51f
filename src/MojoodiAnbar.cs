/*
 * Records the stock of one Kala, optionally in one Anbar, with serial and motor numbers, model
 * year and several decimal quantities. The Kala link is flagged as a parent-child relation, and
 * its setter always copies the Kala's ID into KalaID. The Anbar setter skips that copy when
 * ForeignKeyInsertUpdate is set. Kala is validated on set and in Validate. When
 * ForooshgahContext.Seriali is on, CustomValidate queries ForooshgahContext.MojoodiAnbar and
 * rejects an unsaved record whose serial number already exists for the same Kala.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region MojoodiAnbar

    [EntityInfo(Name = "MojoodiAnbar")]
    public class MojoodiAnbar : EntityObject
    {
        public MojoodiAnbar()
            : base()
        {
        }


        #region Properties

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        /// <summary>
        /// Both this reference and KalaID carry ParentChildRelation = true.
        /// </summary>
        private Kala _Kala;
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID", ParentChildRelation = true)]
        [Required]
        public virtual Kala Kala
        {
            get { return _Kala; }
            set
            {
                object oldValue = _Kala;
                _Kala = value;
                // Unlike the Anbar setter, this sync does not check ForeignKeyInsertUpdate, so
                // assigning Kala always overwrites KalaID, and assigning null sets it to null.
                if (_Kala != null)
                    KalaID = _Kala.ID;
                else
                    KalaID = null;
                // Validation runs after KalaID is updated and before listeners are notified.
                Validate_Entity("Kala", this.Kala);
                OnPropertyChanged("Kala", oldValue, value);
            }
        }

        private Anbar _Anbar;
        [EntityPropertyInfo(Name = "Anbar", ManyToOneColumns = "AnbarID")]
        public virtual Anbar Anbar
        {
            get { return _Anbar; }
            set
            {
                object oldValue = _Anbar;
                _Anbar = value;
                // With ForeignKeyInsertUpdate set, AnbarID keeps its current value.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Anbar != null)
                        AnbarID = _Anbar.ID;
                    else
                        AnbarID = null;
                }
                OnPropertyChanged("Anbar", oldValue, value);
            }
        }

        /// <summary>
        /// The duplicate check in CustomValidate compares this value as it stands, so a null serial
        /// also matches other records with a null serial.
        /// </summary>
        private string _ShomarehSerial;
        [EntityPropertyInfo(Name = "ShomarehSerial")]
        public virtual string ShomarehSerial
        {
            get { return _ShomarehSerial; }
            set
            {
                object oldValue = _ShomarehSerial;
                _ShomarehSerial = value;
                OnPropertyChanged("ShomarehSerial", oldValue, value);
            }
        }

        /// <summary>
        /// The current quantity. A value of 0 makes MojoodiAvailable report false.
        /// </summary>
        private decimal _Mojoodi;
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual decimal Mojoodi
        {
            get { return _Mojoodi; }
            set
            {
                object oldValue = _Mojoodi;
                _Mojoodi = value;
                OnPropertyChanged("Mojoodi", oldValue, value);
            }
        }

        private decimal _MojoodiAvvalDoreh;
        [EntityPropertyInfo(Name = "MojoodiAvvalDoreh")]
        public virtual decimal MojoodiAvvalDoreh
        {
            get { return _MojoodiAvvalDoreh; }
            set
            {
                object oldValue = _MojoodiAvvalDoreh;
                _MojoodiAvvalDoreh = value;
                OnPropertyChanged("MojoodiAvvalDoreh", oldValue, value);
            }
        }

        private string _ShomarehMotor;
        [EntityPropertyInfo(Name = "ShomarehMotor")]
        public virtual string ShomarehMotor
        {
            get { return _ShomarehMotor; }
            set
            {
                object oldValue = _ShomarehMotor;
                _ShomarehMotor = value;
                OnPropertyChanged("ShomarehMotor", oldValue, value);
            }
        }

        /// <summary>
        /// Model year as a plain int. 0 means unavailable.
        /// </summary>
        private int _ModelSal;
        [EntityPropertyInfo(Name = "ModelSal")]
        public virtual int ModelSal
        {
            get { return _ModelSal; }
            set
            {
                object oldValue = _ModelSal;
                _ModelSal = value;
                OnPropertyChanged("ModelSal", oldValue, value);
            }
        }

        /// <summary>
        /// The field initializer starts every new instance at true. The DefaultValue attribute
        /// states the same default.
        /// </summary>
        private Boolean? _GhabelForoosh = true;
        [EntityPropertyInfo(Name = "GhabelForoosh")]
        [DefaultValue(true)]
        public virtual Boolean? GhabelForoosh
        {
            get { return _GhabelForoosh; }
            set
            {
                object oldValue = _GhabelForoosh;
                _GhabelForoosh = value;
                OnPropertyChanged("GhabelForoosh", oldValue, value);
            }
        }

        /// <summary>
        /// A decimal quantity with its own Available flag. Nothing in this class calculates it.
        /// </summary>
        private decimal _MojoodiDaryaftAmani;
        [EntityPropertyInfo(Name = "MojoodiDaryaftAmani")]
        public virtual decimal MojoodiDaryaftAmani
        {
            get { return _MojoodiDaryaftAmani; }
            set
            {
                object oldValue = _MojoodiDaryaftAmani;
                _MojoodiDaryaftAmani = value;
                OnPropertyChanged("MojoodiDaryaftAmani", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true, ParentChildRelation = true)]
        public virtual int? KalaID { get; set; }

        [EntityPropertyInfo(Name = "AnbarID", IsForeignKeyProperty = true)]
        public virtual int? AnbarID { get; set; }

        #endregion Properties

        #region Relational Properties

        public virtual Boolean KalaAvailable
        {
            get
            {
                return (Kala != null);
            }
        }

        public virtual Boolean AnbarAvailable
        {
            get
            {
                return (Anbar != null);
            }
        }

        public virtual Boolean ShomarehSerialAvailable
        {
            get
            {
                return (ShomarehSerial != null);
            }
        }

        public virtual Boolean MojoodiAvailable
        {
            get
            {
                return (Mojoodi != 0);
            }
        }

        public virtual Boolean MojoodiAvvalDorehAvailable
        {
            get
            {
                return (MojoodiAvvalDoreh != 0);
            }
        }

        public virtual Boolean ShomarehMotorAvailable
        {
            get
            {
                return (ShomarehMotor != null);
            }
        }

        public virtual Boolean ModelSalAvailable
        {
            get
            {
                return (ModelSal != 0);
            }
        }

        /// <summary>
        /// Tests HasValue rather than truth, so an explicit false still counts as available. Only
        /// null does not.
        /// </summary>
        public virtual Boolean GhabelForooshAvailable
        {
            get
            {
                return GhabelForoosh.HasValue;
            }
        }

        public virtual Boolean MojoodiDaryaftAmaniAvailable
        {
            get
            {
                return (MojoodiDaryaftAmani != 0);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties

        public override string Identifier
        {
            get
            {
                { return ID.ToString(); }
            }
        }
        #endregion Fixed Properties

        #region Overridden Methods

        /// <summary>
        /// Checks the required Kala at full validation, then runs the base checks.
        /// </summary>
        public override void Validate()
        {
            Validate_Entity("Kala", this.Kala);
            base.Validate();
        }
        public override void CustomValidate()
        {
            // The base custom rules run first. The serial check below then sets or resets only the
            // ShomarehSerial error.
            base.CustomValidate();

            #region Validate MojoodiAnbar
            // The duplicate-serial rule applies only when the context's Seriali flag is on.
            // Otherwise any existing ShomarehSerial error is left untouched.
            if (ForooshgahContext.Seriali)
            {
                // The check applies only while ID is 0, as it is before an identity is assigned,
                // so records that already have an ID never get this error. For example, a new
                // record for Kala 5 with serial "A1", when one stored record already has Kala 5
                // and "A1", gives a count of 1 and sets the error.
                if (ID == 0 && ForooshgahContext.MojoodiAnbar.Count(mojoodiAnbar => mojoodiAnbar.Kala.ID == this.KalaID && mojoodiAnbar.ShomarehSerial == this.ShomarehSerial) != 0)
                {
                    // The message says the serial number has already been registered.
                    SetPropertyError("ShomarehSerial", "شماره سریال قبلاً ثبت شده است");
                }
                else
                    SetPropertyError("ShomarehSerial", null);
            }
            #endregion
        }
        #endregion Overridden Methods

    }
    #endregion
}
