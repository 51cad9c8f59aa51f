/*
 * Role entity holding an identity key, a required Name, an optional Description and a many-to-many
 * set of Permission objects. The permissions exist in two forms. PersistentRolePermissions is the
 * mapped list, stored through the RolePermission relation table. RolePermissions is a lazily built
 * observable EList over that list; its ListChanged events raise collection-change notifications
 * and prepare newly added items. Reading RolePermissions, directly or through
 * RolePermissionsAvailable, creates the wrapper, and after that the setter refuses any new value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Mercury.Operational;
using Commons.Foundation;
using Mercury.Framework;
using Commons.Reactive;
using Forooshgah;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "SMERole")]
	public class SMERole : EntityObject
	{
		
		private int _ID;
		private string _Name;
		private string _Description;
		
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID
		{
			get { return _ID; }
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "Name")]
		[Required]
		public virtual string Name
		{
			get { return _Name; }
			set
			{
				var oldValue = _Name;
				_Name = value;
				// Name is checked on every assignment, not only in Validate, so a bad value is
				// flagged as soon as it is set.
				Validate_String("Name", Name);
				OnPropertyChanged("Name", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name = "Description")]
		public virtual string Description
		{
			get { return _Description; }
			set
			{
				var oldValue = _Description;
				_Description = value;
				OnPropertyChanged("Description", oldValue, value);
			}
		}
		
		
		private IList<Permission> _PersistentRolePermissions = new List<Permission>();
		
		[EntityPropertyInfo(Name = "RolePermissions", ManyToMany = true, RelationTable = "RolePermission", ManyToManyColumns = "PermissionID", KeyColumns = "SMERoleID")]
		[InverseProperty("RolePermission")]
		public virtual IList<Permission> PersistentRolePermissions
		{
			get { return _PersistentRolePermissions; }
			set { _PersistentRolePermissions = value; }
		}
		
		private EList<Permission> _RolePermissions;		
		
		public virtual EList<Permission> RolePermissions
		{
			get
			{
				if(_RolePermissions == null)
				{
					// Built from the persisted list on first read; once it exists, the setter
					// below throws.
					_RolePermissions = PersistentRolePermissions.ToEList<Permission>(true);
					_RolePermissions.ListChanged += RolePermissionsChanged;
				}	
				
				return _RolePermissions;
			}
			set
			{
				// Only one assignment, made before any read, is accepted; a caller that touches
				// RolePermissions or RolePermissionsAvailable first gets this exception.
				if (_RolePermissions != null)
					throw new ApplicationException("This property isn't updatable after initialization");
				
				_RolePermissions = value;
				
				// Replaces the mapped list with one taken from the assigned wrapper, so
				// persistence and Validate see the same permissions.
				PersistentRolePermissions = _RolePermissions.OfType<Permission>(false);
				_RolePermissions.ListChanged += RolePermissionsChanged; 
				
				OnCollectionChanged("RolePermissions", RolePermissions);
			}	
		}

		private void RolePermissionsChanged(object sender, ListChangedEventArgs args)
		{
			OnCollectionChanged("RolePermissions", RolePermissions);
			// Only for an added item: NewIndex locates it (adding to a list of three gives
			// NewIndex 3). The item is linked back to this role before its AfterCreation runs.
			if (args.ListChangedType == ListChangedType.ItemAdded)
			{
				this.UpdateCollectionReferenceToParent(RolePermissions, args.NewIndex, "");
				RolePermissions[args.NewIndex].AfterCreation();
			}
		}
		
		public virtual bool NameAvailable { get { return Name != null; } }
			
		public virtual bool DescriptionAvailable { get { return Description != null; } }
			
		/// <summary>
		/// Reads RolePermissions, so checking this flag forces the lazy wrapper into existence.
		/// </summary>
		public virtual bool RolePermissionsAvailable { get { return RolePermissions.Count > 0; } }
			
		public override string Identifier
		{ 
			get { return ID.ToString(); }
		}
		
		
		public SMERole()
		{
		}
		
		
		public override void Validate()
		{
			Validate_String("Name", Name);
			// Validates the persisted list rather than the observable wrapper.
			Validate("RolePermissions", PersistentRolePermissions);
			base.Validate();
		}
		
	}
	
}
