/*
 * Describes a keyed type record with an identity `ID`, a required title, a required many-to-one
 * reference to `DastehDaryaftPardakht` and a nullable flag. The title and reference setters
 * validate immediately after storing and before notifying. The reference setter also copies the
 * referenced `ID` into the foreign key property unless `EntityObject.ForeignKeyInsertUpdate` is
 * set. `Validate` re-checks both required members before handing off to the base class, so they
 * are checked both on assignment and on a full validation pass.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    #region Entity NoeDaryaftPardakht
    [EntityInfo(Name="NoeDaryaftPardakht")]
    public class NoeDaryaftPardakht : EntityObject
    {
        private int _ID;
        /// <summary>
        /// The `Identity` option means the database generates the key on insert, so new instances
        /// carry 0 until saved.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier=true)]
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required()]
        public override int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                var _oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", _oldValue, value);
            }
        }

        private string _Onvan;
        [EntityPropertyInfo(Name = "Onvan")]
        [Required()]
        public virtual string Onvan
        {
            get
            {
                return this._Onvan;
            }
            set
            {
                var _oldValue = this._Onvan;
                this._Onvan = value;
                // Runs after the field is written and before the notification. If this call
                // throws, the new value stays stored and `OnPropertyChanged` is not reached.
                this.Validate_String("Onvan", this.Onvan);
                this.OnPropertyChanged("Onvan", _oldValue, value);
            }
        }

        private DastehDaryaftPardakht _DastehDaryaftPardakht;
        [EntityPropertyInfo(Name = "DastehDaryaftPardakht", ManyToOneColumns = "DastehDaryaftPardakhtID")]
        [Required()]
        public virtual DastehDaryaftPardakht DastehDaryaftPardakht
        {
            get
            {
                return this._DastehDaryaftPardakht;
            }
            set
            {
                var _oldValue = this._DastehDaryaftPardakht;
                this._DastehDaryaftPardakht = value;
                // When the flag is false, the foreign key mirrors the reference. Setting an object
                // whose `ID` is 7 stores 7, and setting null stores null. When the flag is true,
                // the foreign key keeps its previous value.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (this._DastehDaryaftPardakht != null) this.DastehDaryaftPardakhtID = this._DastehDaryaftPardakht.ID; else this.DastehDaryaftPardakhtID = null;
                }
                // Validation happens after the foreign key sync, so the key already matches the
                // new reference when the check runs.
                this.Validate_Entity("DastehDaryaftPardakht", this.DastehDaryaftPardakht);
                this.OnPropertyChanged("DastehDaryaftPardakht", _oldValue, value);
            }
        }

        private bool? _Daryafti;
        [EntityPropertyInfo(Name = "Daryafti")]
        public virtual bool? Daryafti
        {
            get
            {
                return this._Daryafti;
            }
            set
            {
                var _oldValue = this._Daryafti;
                this._Daryafti = value;
                this.OnPropertyChanged("Daryafti", _oldValue, value);
            }
        }

        /// <summary>
        /// An auto-property with no notification. It is written by the reference setter above and
        /// mapped through `IsForeignKeyProperty`.
        /// </summary>
        [EntityPropertyInfo(Name = "DastehDaryaftPardakhtID", IsForeignKeyProperty = true)]
        public virtual int? DastehDaryaftPardakhtID { get; set; }

        public virtual bool OnvanAvailable
        {
            get
            {
                return this.Onvan != null;
            }
        }

        public virtual bool DastehDaryaftPardakhtAvailable
        {
            get
            {
                return this.DastehDaryaftPardakht != null;
            }
        }

        public virtual bool DaryaftiAvailable
        {
            get
            {
                // Null reports unavailable, while false is a real value and reports true.
                return this.Daryafti != null;
            }
        }

        public override string Identifier
        {
            get
            {
                // Built from `ID` on each read. It returns "0" before the database assigns a key.
                return this.ID.ToString();
            }
        }
        public NoeDaryaftPardakht()
        	: base()
        {
        }

        /// <summary>
        /// Repeats the per-setter checks for the title and the reference, so objects whose setters
        /// were never called, or were bypassed, still get checked before the base validation runs.
        /// </summary>
        public override void Validate()
        {
            this.Validate_String("Onvan", this.Onvan);
            this.Validate_Entity("DastehDaryaftPardakht", this.DastehDaryaftPardakht);
            base.Validate();
        }
    }
    #endregion Entity NoeDaryaftPardakht
}
