/*
 * Models a product group that can sit in a tree: each group may have a parent group, child groups
 * and a list of Kala items, and it carries a numeric Code, a title Onvan and notes Tozihat. Each
 * scalar setter stores the new value, runs that field's validator if it has one, and then raises a
 * change notification with the old and new values. Each child collection is held twice: once as a
 * plain persistent IList for mapping, and once as a lazily built EList wrapper. The wrapper's
 * change events raise collection notifications and hand each added item back to this group.
 * Validate checks the fields and both persistent lists, while CustomValidate queries
 * ForooshgahContext for zero codes, duplicate codes and duplicate titles.
 */
using Commons.Database;
using Commons.Foundation;
using Commons.Reactive;
using Mercury.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Forooshgah
{
    /// <summary>
    /// Registers the entity with the framework's metadata under the name GoroohKala in system
    /// LayerC.
    /// </summary>
    [EntityInfo(Name = "GoroohKala", System = "LayerC")]
    public class GoroohKala : EntityObject
    {
        #region Fields

        private int _ID;
        private int _Code;
        private String _Onvan;
        private String _Tozihat;
        private GoroohKala _GoroohPedar;

        /// <summary>
        /// Stays null until ZeirGorohha is first read or assigned; until then only the persistent
        /// list holds the children.
        /// </summary>
        private EList<GoroohKala> _ZeirGorohha;
        /// <summary>
        /// Starts as an empty list, so a new group has no children and ZeirGorohha can wrap it
        /// without a null check.
        /// </summary>
        private IList<GoroohKala> _PersistentZeirGorohha = new List<GoroohKala>();

        private EList<Kala> _Kalaha;
        private IList<Kala> _PersistentKalaha = new List<Kala>();


        #endregion
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get
            { return _ID; }
            set
            {
                // The old value is boxed before the field is overwritten, so the notification can
                // report both the old and the new value.
                Object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Code")]
        [Required]
        public virtual int Code
        {
            get
            { return _Code; }
            set
            {
                Object oldValue = _Code;
                _Code = value;

                // Validation runs after the assignment, so it reads the new value through the
                // getter.
                Validate_Integer("Code", Code);

                OnPropertyChanged("Code", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
        [Required]
        public virtual String Onvan
        {
            get
            { return _Onvan; }
            set
            {
                Object oldValue = _Onvan;
                _Onvan = value;

                Validate_String("Onvan", Onvan);

                OnPropertyChanged("Onvan", oldValue, value);
                // Copies the title to a paired sister entity when one is set.
                // GoroohKalaSisterEntity casts SisterEntity, so a sister of another type throws
                // InvalidCastException here.
                if (SisterEntity != null)
                    GoroohKalaSisterEntity.Onvan = value;
            }
        }
        [EntityPropertyInfo(Name = "Tozihat")]
        public virtual String Tozihat
        {
            get
            { return _Tozihat; }
            set
            {
                Object oldValue = _Tozihat;
                _Tozihat = value;

                OnPropertyChanged("Tozihat", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GoroohPedar", ManyToOneColumns = "GoroohPedarID")]
        public virtual GoroohKala GoroohPedar
        {
            get
            { return _GoroohPedar; }
            set
            {
                Object oldValue = _GoroohPedar;
                _GoroohPedar = value;

                // Unless the global ForeignKeyInsertUpdate flag is set, the key follows the
                // reference. Assigning a parent with ID 7 sets GoroohPedarID to 7, and clearing
                // the parent sets it to null. When the flag is set, GoroohPedarID keeps its
                // previous value.
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_GoroohPedar != null)
                        GoroohPedarID = _GoroohPedar.ID;
                    else
                        GoroohPedarID = default(Int32?);
                }

                OnPropertyChanged("GoroohPedar", oldValue, value);
            }
        }
        /// <summary>
        /// Nullable because a group may have no parent. This is the column named by the GoroohPedar
        /// mapping and by ZeirGorohha's KeyColumns.
        /// </summary>
        [EntityPropertyInfo(Name = "GoroohPedarID", IsForeignKeyProperty = true)]
        public virtual Int32? GoroohPedarID { get; set; }
        [EntityPropertyInfo(Name = "ZeirGorohha", KeyColumns = "GoroohPedarID")]
        public virtual IList<GoroohKala> PersistentZeirGorohha
        {
            get { return _PersistentZeirGorohha; }
            set { _PersistentZeirGorohha = value; }
        }
        /// <summary>
        /// The first read wraps the persistent list and subscribes the handler once. After that,
        /// the setter throws ApplicationException, so assign this property before any read,
        /// including the ZeirGorohhaAvailable check.
        /// </summary>
        public virtual EList<GoroohKala> ZeirGorohha
        {
            get
            {
                if (_ZeirGorohha == null)
                {
                    _ZeirGorohha = PersistentZeirGorohha.ToEList();
                    _ZeirGorohha.ListChanged += ZeirGorohhaChanged;
                }
                return _ZeirGorohha;
            }
            set
            {
                if (_ZeirGorohha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");

                _ZeirGorohha = value;
                PersistentZeirGorohha = _ZeirGorohha.OfType<GoroohKala>();
                _ZeirGorohha.ListChanged += ZeirGorohhaChanged;
                OnCollectionChanged("ZeirGorohha", ZeirGorohha);
            }
        }
        /// <summary>
        /// Raises a collection notification for every kind of change, but only additions get extra
        /// handling. The item at args.NewIndex is passed with the property name GoroohPedar to
        /// UpdateCollectionReferenceToParent, and then AfterCreation is called on it. Removals only
        /// notify.
        /// </summary>
        private void ZeirGorohhaChanged(object sender, ListChangedEventArgs args)
        {
            OnCollectionChanged("ZeirGorohha", ZeirGorohha);

            if (args.ListChangedType == ListChangedType.ItemAdded)
            {
                this.UpdateCollectionReferenceToParent(ZeirGorohha, args.NewIndex, "GoroohPedar");
            	ZeirGorohha[args.NewIndex].AfterCreation();
            }
        }
        [EntityPropertyInfo(Name = "Kalaha", KeyColumns = "GoroohID")]
        public virtual IList<Kala> PersistentKalaha
        {
            get { return _PersistentKalaha; }
            set { _PersistentKalaha = value; }
        }
        /// <summary>
        /// Uses the same lazy pattern as ZeirGorohha. Its items are Kala rows keyed by GoroohID,
        /// and KalahaChanged handles additions with the back-reference name Gorooh.
        /// </summary>
        public virtual EList<Kala> Kalaha
        {
            get
            {
                if (_Kalaha == null)
                {
                    _Kalaha = PersistentKalaha.ToEList();
                    _Kalaha.ListChanged += KalahaChanged;
                }
                return _Kalaha;
            }
            set
            {
                if (_Kalaha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");

                _Kalaha = value;
                PersistentKalaha = _Kalaha.OfType<Kala>();
                _Kalaha.ListChanged += KalahaChanged;
                OnCollectionChanged("Kalaha", this.Kalaha);
            }
        }
        private void KalahaChanged(object sender, ListChangedEventArgs args)
        {
            OnCollectionChanged("Kalaha", this.Kalaha);

            if (args.ListChangedType == ListChangedType.ItemAdded)
            {
                this.UpdateCollectionReferenceToParent(this.Kalaha, args.NewIndex, "Gorooh");
            	this.Kalaha[args.NewIndex].AfterCreation();
            }
        }
         


        #region Availability Properties
        /// <summary>
        /// Code is widened to long to compare with default(long), so any non-zero code, negative
        /// ones included, counts as available.
        /// </summary>
        public virtual bool CodeAvailable
        {
            get { return Code != default(long); }
        }
        public virtual bool OnvanAvailable
        {
            get { return Onvan != null; }
        }
        public virtual bool TozihatAvailable
        {
            get { return Tozihat != null; }
        }
        /// <summary>
        /// These two checks read the EList properties, which builds the wrappers and blocks any
        /// later assignment of the lists.
        /// </summary>
        public virtual bool ZeirGorohhaAvailable
        {
            get { return ZeirGorohha.Count > 0; }
        }
        public virtual bool KalahaAvailable
        {
            get { return Kalaha.Count > 0; }
        }
        public virtual bool GoroohPedarAvailable
        {
            get { return GoroohPedar != null; }
        }

        #endregion


        public GoroohKala() : base() { }


        public override string Title
        {
            get { return Onvan; }
        }
        public virtual GoroohKala GoroohKalaSisterEntity
        {
            get { return (GoroohKala)SisterEntity; }
            set { SisterEntity = value; }
        }
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        /// <summary>
        /// Checks the scalar fields, then the persistent child lists, then the base rules. It uses
        /// the persistent lists rather than the wrappers, so validating does not build the
        /// wrappers.
        /// </summary>
        public override void Validate()
        {
            Validate_Integer("Code", Code);
            Validate_String("Onvan", Onvan);
            Validate("ZeirGorohha", PersistentZeirGorohha);
            Validate("Kalaha", PersistentKalaha);
            base.Validate();
        }
        public override void CustomValidate()
        {
            base.CustomValidate();
            if (Code == 0)
                SetPropertyError("Code", (Code == 0) ? "کد نمی تواند صفر باشد" : null);
            // Codes below 100 are checked for uniqueness against every other stored group with a
            // different ID. For example, Code 42 with another group already at 42 gives a count of
            // 1 and sets the error, while no match clears it with null. Codes of 100 or more skip
            // this query.
            if (Code < 100)
                SetPropertyError("Code", (ForooshgahContext.GoroohKala.Count(gorooh => gorooh.Code == Code && gorooh.ID != ID) != 0) ? "کد گروه نمی تواند تکراری باشد." : null);
            // Titles are compared only when non-empty. With a parent, only groups under the same
            // parent ID count as duplicates. Without a parent, any other group with the same title
            // counts, whatever its own parent.
            if (!string.IsNullOrEmpty(Onvan))
            {
                if (GoroohPedar != null)
                    SetPropertyError("Onvan", (ForooshgahContext.GoroohKala.Count(gorooh => gorooh.Onvan == Onvan && gorooh.ID != ID && gorooh.GoroohPedar.ID == GoroohPedar.ID) != 0) ? "عنوان نمی تواند تکراری باشد" : null);
                else
                    SetPropertyError("Onvan", (ForooshgahContext.GoroohKala.Count(gorooh => gorooh.Onvan == Onvan && gorooh.ID != ID) != 0) ? "عنوان نمی تواند تکراری باشد" : null);
            }
        }
    }
}
