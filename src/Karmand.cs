/*
 * Holds a record derived from TarafHesab with personal, insurance, commission and role fields,
 * plus an optional link to a User account. Each property setter writes its backing field and then
 * raises OnPropertyChanged with the old and new value. Each *Available property reports whether a
 * field holds something: HasValue for nullables, non-null for strings and non-zero for numbers.
 * Validate sets or clears per-property errors and, for Sandooghdar records, also validates the
 * linked User. SaveUser persists the User, its role and a settings record, while DeleteUser
 * removes this record and then everything tied to the User.
 */
using System;
using System.ComponentModel;
using System.Linq;

using System.ComponentModel.DataAnnotations.Schema;

using Commons.Collections;
using Mercury.Framework;
using Mercury.Modeling;
using NHibernate.Linq;
using Commons.Utils;

namespace Forooshgah
{
	[EntityInfo(Name = "Karmand")]
	public class Karmand : TarafHesab
    {
		private User _User;
		private string _ShomarehPersoneli;
		private Jensiyat? _Jensiyat;
		private VazeyatTaahol? _VazeyatTaahol;
		private DateTime? _TarikhTaahol;
		private int _TedadFarzand;
		private int _TedadAfradTahtTakafol;
		private string _ShomarehBimeh;
		private string _ShomarehBimehTakmili;
		private int _SabeghehBimeh;
		private VazeyatNezamVazifeh? _VazeyatNezamVazifeh;
		private double _DarsadPoorsant;
        /// <summary>
        /// The four role flags start as false rather than null, so their *Available properties
        /// report true on a new record until a flag is set to null.
        /// </summary>
        private bool? _Sandooghdar = false;
        private bool? _Forooshandeh = false;
        private bool? _Peyk = false;
        private bool? _Sayer = false;

        /// <summary>
        /// When DefaultDate is set, TarikhTaahol starts from it. Validate rejects a TarikhTaahol
        /// after the current date, so a new record carrying today's default date passes.
        /// </summary>
        public Karmand ()
        {
        	if ( DefaultDate.HasValue )
			{
				TarikhTaahol = DefaultDate;
			}
        }

        /// <summary>
        /// ConfirmPassword is not persisted. Validate passes it along with User to
        /// Extensions.Validation, and only when Sandooghdar is true.
        /// </summary>
        [NotMapped]
        public virtual string ConfirmPassword
		{
        	get;
        	set;
		}
		
		[EntityPropertyInfo(Name = "User", ManyToOneColumns = "User")]
		[Column("User")]
		public virtual User User
		{
			get
			{
				return this._User;
			}

			set
			{
				this._User = value;

				// Keeps UserID in step with the navigation: it is set to the User's ID, or to null
				// when the link is cleared.
				if (this._User != null)
					this.UserID = this._User.ID;
				else
					this.UserID = null;

				OnPropertyChanged("User", _User, value);
			}
		}

		/// <summary>
		/// UserID maps to the same "User" column as the User navigation, so either one can be read
		/// to get the link.
		/// </summary>
		[Column("User")]
		public virtual int? UserID { get; set; }

		[EntityPropertyInfo(Name = "ShomarehPersoneli")]
		public virtual string ShomarehPersoneli
		{
			get
			{
				return _ShomarehPersoneli;
			}

			set
			{
				// The old value is captured before the assignment so the change notification can
				// carry both values. Every other setter in this class follows the same pattern.
				object oldValue = _ShomarehPersoneli;
				_ShomarehPersoneli = value;
				OnPropertyChanged("ShomarehPersoneli", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Sandooghdar")]
		[DefaultValue(false)]
		public virtual bool? Sandooghdar
		{
			get
			{
				return _Sandooghdar;
			}

			set
			{
				object oldValue = _Sandooghdar;
				_Sandooghdar = value;
				OnPropertyChanged("Sandooghdar", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Forooshandeh")]
		[DefaultValue(false)]
		public virtual bool? Forooshandeh
		{
			get
			{
				return _Forooshandeh;
			}

			set
			{
				object oldValue = _Forooshandeh;
				_Forooshandeh = value;
				OnPropertyChanged("Forooshandeh", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Peyk")]
		[DefaultValue(false)]
		public virtual bool? Peyk
		{
			get
			{
				return _Peyk;
			}

			set
			{
				object oldValue = _Peyk;
				_Peyk = value;
				OnPropertyChanged("Peyk", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Sayer")]
		[DefaultValue(false)]
		public virtual bool? Sayer
		{
			get
			{
				return _Sayer;
			}

			set
			{
				object oldValue = _Sayer;
				_Sayer = value;
				OnPropertyChanged("Sayer", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Jensiyat")]
		public virtual Jensiyat? Jensiyat
		{
			get
			{
				return _Jensiyat;
			}

			set
			{
				object oldValue = _Jensiyat;
				_Jensiyat = value;
				OnPropertyChanged("Jensiyat", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "VazeyatTaahol")]
		public virtual VazeyatTaahol? VazeyatTaahol
		{
			get
			{
				return _VazeyatTaahol;
			}

			set
			{
				object oldValue = _VazeyatTaahol;
				_VazeyatTaahol = value;
				OnPropertyChanged("VazeyatTaahol", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "TarikhTaahol")]
		public virtual DateTime? TarikhTaahol
		{
			get
			{
				return _TarikhTaahol;
			}

			set
			{
				object oldValue = _TarikhTaahol;
				_TarikhTaahol = value;
				OnPropertyChanged("TarikhTaahol", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "TedadFarzand")]
		public virtual int TedadFarzand
		{
			get
			{
				return _TedadFarzand;
			}

			set
			{
				object oldValue = _TedadFarzand;
				_TedadFarzand = value;
				OnPropertyChanged("TedadFarzand", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "TedadAfradTahtTakafol")]
		public virtual int TedadAfradTahtTakafol
		{
			get
			{
				return _TedadAfradTahtTakafol;
			}

			set
			{
				object oldValue = _TedadAfradTahtTakafol;
				_TedadAfradTahtTakafol = value;
				OnPropertyChanged("TedadAfradTahtTakafol", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "ShomarehBimeh")]
		public virtual string ShomarehBimeh
		{
			get
			{
				return _ShomarehBimeh;
			}

			set
			{
				object oldValue = _ShomarehBimeh;
				_ShomarehBimeh = value;
				OnPropertyChanged("ShomarehBimeh", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "ShomarehBimehTakmili")]
		public virtual string ShomarehBimehTakmili
		{
			get
			{
				return _ShomarehBimehTakmili;
			}

			set
			{
				object oldValue = _ShomarehBimehTakmili;
				_ShomarehBimehTakmili = value;
				OnPropertyChanged("ShomarehBimehTakmili", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "SabeghehBimeh")]
		public virtual int SabeghehBimeh
		{
			get
			{
				return _SabeghehBimeh;
			}

			set
			{
				object oldValue = _SabeghehBimeh;
				_SabeghehBimeh = value;
				OnPropertyChanged("SabeghehBimeh", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "VazeyatNezamVazifeh")]
		public virtual VazeyatNezamVazifeh? VazeyatNezamVazifeh
		{
			get
			{
				return _VazeyatNezamVazifeh;
			}

			set
			{
				object oldValue = _VazeyatNezamVazifeh;
				_VazeyatNezamVazifeh = value;
				OnPropertyChanged("VazeyatNezamVazifeh", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "DarsadPoorsant")]
		public virtual double DarsadPoorsant
		{
			get
			{
				return _DarsadPoorsant;
			}

			set
			{
				object oldValue = _DarsadPoorsant;
				_DarsadPoorsant = value;
				OnPropertyChanged("DarsadPoorsant", oldValue, value);
			}
		}

		public virtual bool ShomarehPersoneliAvailable
		{
			// A string counts as available whenever it is non-null, so an empty string still
			// reports true.
			get { return ShomarehPersoneli != null; }
		}

		public virtual bool SandooghdarAvailable
		{
			get { return Sandooghdar.HasValue; }
		}

		public virtual bool ForooshandehAvailable
		{
			get { return this.Forooshandeh.HasValue; }
		}

		public virtual bool PeykAvailable
		{
			get { return Peyk.HasValue; }
		}

		public virtual bool SayerAvailable
		{
			get { return Sayer.HasValue; }
		}

		public virtual bool JensiyatAvailable
		{
			get { return this.Jensiyat.HasValue; }
		}

		public virtual bool VazeyatTaaholAvailable
		{
			get { return this.VazeyatTaahol.HasValue; }
		}

		public virtual bool TarikhTaaholAvailable
		{
			get { return TarikhTaahol.HasValue; }
		}

		public virtual bool TedadFarzandAvailable
		{
			// Zero is treated as absent, so a stored count of 0 reports false, just as an unset
			// count would.
			get { return TedadFarzand != 0; }
		}

		public virtual bool TedadAfradTahtTakafolAvailable
		{
			get { return TedadAfradTahtTakafol != 0; }
		}

		public virtual bool ShomarehBimehAvailable
		{
			get { return ShomarehBimeh != null; }
		}

		public virtual bool ShomarehBimehTakmiliAvailable
		{
			get { return ShomarehBimehTakmili != null; }
		}

		public virtual bool SabeghehBimehAvailable
		{
			get { return SabeghehBimeh != 0; }
		}

		public virtual bool VazeyatNezamVazifehAvailable
		{
			get { return this.VazeyatNezamVazifeh.HasValue; }
		}

		public virtual bool DarsadPoorsantAvailable
		{
			// An exact 0.0 commission reports not available; any other value, including a negative
			// one, reports available.
			get { return DarsadPoorsant != 0d; }
		}

		/// <summary>
		/// Requires a non-null User. The User is saved first so its ID exists before it is copied
		/// into UserID and before any UserRole refers to it.
		/// </summary>
		public virtual void SaveUser(SMERole smeRole = null)
		{
			this.User.Save();
			this.UserID = this.User.ID;
			
			// With no smeRole passed, existing role rows are left untouched.
			if (smeRole != null)
			{
				SMERole role = this.User.GetRole();

				// If the user has no role yet, a new UserRole row is created. Otherwise the first
				// UserRole row for this user is reassigned to smeRole, so no second row is added.
				if (role == null)
				{
					UserRole userRole = new UserRole() { User = this.User, Role = smeRole };
					userRole.Save();
				}
				else
				{
					UserRole uRole = ForooshgahContext.UserRole.First(_uRole => (_uRole.User.ID == User.ID));
					uRole.Role = smeRole;
					uRole.Save();
				}
			}

            DorehMaliUserSettings DorehMaliUserSettings;

            // Points the settings record at the first DorehMaliFaal entry, so at least one such
            // entry must exist or reading ID fails.
            DorehMaliUserSettings = new DorehMaliUserSettings()
            {
                DorehMaliJari = ForooshgahContext.DorehMaliFaal.FirstOrDefault().ID
            };

            // The settings are saved inside their own SessionHandler scope, which is disposed as
            // soon as the save returns.
            using (SessionHandler scope = new SessionHandler())
            {
                scope.Session.SaveUserSettings(DorehMaliUserSettings, this.User);
            }

        }

        public override void AfterConfirm()
        {
        	base.AfterConfirm();
        	
        	// If this record is the one held as LoggedInSandooghdar, the context reference is
        	// replaced with this confirmed instance. LoggedInSandooghdar must be non-null at this
        	// point.
        	if ( ForooshgahContext.LoggedInSandooghdar.ID == this.ID )
        		ForooshgahContext.LoggedInSandooghdar = this;
        }

		public virtual void DeleteUser()
		{
			// This record is deleted first; the User's dependent rows and the User itself are
			// deleted only if a User is linked.
			this.Delete();
			
			if ( this.User != null )
			{
				// The matching rows are materialized with ToArray before any delete, so the loop
				// walks a fixed array rather than a query that deletions could change.
				UserRole[] userRoles =
					ForooshgahContext.UserRole
                                .Where(userrole => userrole.UserID == this.User.ID)
					.ToArray();
			
				foreach ( UserRole userrole in userRoles )
					userrole.Delete();

				UserSetting[] userSettings =
					ForooshgahContext.UserSetting
				.Where(usersetting => usersetting.UserID == this.User.ID)
				.ToArray();
				foreach (UserSetting usersetting in userSettings)
					usersetting.Delete();

				// The User is deleted last, after the role and setting rows that reference its ID
				// are gone.
				this.User.Delete();
			}
		}

		public override void Validate()
		{
			// Passing null to SetPropertyError clears an earlier error, so each rule below removes
			// its own message once the condition no longer holds.
			base.Validate();

			SetPropertyError("Nam", string.IsNullOrEmpty(Nam) ? "Required" : null);
			SetPropertyError("NamKhanevadegi", string.IsNullOrEmpty(NamKhanevadegi) ? "Required" : null);

			// A null TarikhTaahol compares as false with the lifted operator, so a missing date
			// raises no error.
			SetPropertyError("TarikhTaahol",
				TarikhTaahol > MercuryContext.CurrentDate ? "تاریخ ازدواج نمی تواند از تاریخ جاری بزرگتر باشد." : null);

			// Example: Sayer true with Forooshandeh true sets the error. Sayer true with both
			// Forooshandeh and Sandooghdar false or null clears it. Peyk is not part of this
			// check.
			if (Sayer == true && (Forooshandeh == true || Sandooghdar == true))
				SetPropertyError("Sayer", "در صورتیکه سایر انتخاب شود، امکان انتخاب صندوقدار و فروشنده وجود ندارد.");
			else
				SetPropertyError("Sayer", null);

			if (Sandooghdar == true)
			{
				// User must be non-null here, because Sandooghdar records are expected to carry
				// login credentials.
				Extensions.Validation(User, ConfirmPassword);

				if (User.IsValid)
				{
					// The duplicate-name check runs only for unsaved records (ID 0). It counts
					// Karmand rows whose User has the same Name, so editing an existing record
					// does not re-check the name.
					if (ID == 0)
					{
						int count = ForooshgahContext.Karmand.Count(karmand => karmand.User.Name == User.Name);

						if (count != 0)
							User.SetPropertyError("Name", "نام کاربری نمی تواند تکراری باشد.");
						else
							User.SetPropertyError("Name", null);
					}
				}
			}
		}
	}
}
