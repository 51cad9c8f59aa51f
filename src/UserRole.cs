using Mercury.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;



namespace Forooshgah
{
	/// <summary>
	/// Links one user to one role through the RoleID and UserID foreign keys.
	/// </summary>
	[EntityInfo(Name = "UserRole")]
	public class UserRole : EntityObject
	{
		/// <summary>
		/// Setter should use _ID.
		/// </summary>
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[Required]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public override int ID 
		{
			get 
			{
				return _ID;
			}
			set 
			{
				object __old = _ID;
				_ID = value;
				OnPropertyChanged("ID", __old, value);
			}
		}
		/// <summary>
		/// Setter should use _Role.
		/// </summary>
		[EntityPropertyInfo(Name = "Role", ManyToOneColumns = "RoleID")]
		public virtual global::Forooshgah.SMERole Role 
		{
			get 
			{
				return _Role;
			}
			set 
			{
				object __old = _Role;
				_Role = value;
                // While ForeignKeyInsertUpdate is set, the key column is left alone so the caller
                // can write it directly; otherwise it follows the object, becoming null when the
                // role is cleared.
                if (!ForeignKeyInsertUpdate)
                    RoleID = _Role != null ? (int?)_Role.ID : null;
				OnPropertyChanged("Role", __old, value);
			}
		}

		/// <summary>
		/// Setter should use _User.
		/// </summary>
		[EntityPropertyInfo(Name = "User", ManyToOneColumns = "UserID")]
		public virtual global::Mercury.Framework.User User 
		{
			get 
			{
				return _User;
			}
			set 
			{
				object __old = _User;
				_User = value;
                // The same rule applies to UserID.
                if (!ForeignKeyInsertUpdate)
                    UserID = _User != null ? (int?)_User.ID : null;
				OnPropertyChanged("User", __old, value);
			}
		}

		[EntityPropertyInfo(Name = "RoleID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> RoleID { get; set; }

		[EntityPropertyInfo(Name = "UserID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> UserID { get; set; }

		private int _ID;
		private global::Forooshgah.SMERole _Role;
		private global::Mercury.Framework.User _User;

		public virtual bool RoleAvailable
		{
			get { return Role != null; }
		}

		#region constructure

		public UserRole() : base()
		{
		}

		#endregion

		public virtual bool UserAvailable
		{
			get { return User != null; }
		}

		public override string Identifier
		{
			get { return ID.ToString(); }
		}
	}
}
