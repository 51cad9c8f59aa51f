using Commons.Reactive;
using Mercury.Framework;

namespace Forooshgah
{
	#region GoroohTarafHesab

	/// <summary>
	/// گروه طرف حساب
	/// </summary>
	[Mercury.Framework.EntityInfoAttribute(Name = "GoroohTarafHesab")]
	public class GoroohTarafHesab : Mercury.Framework.EntityObject
	{
		#region Properties

		private int _ID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ID", Identifier = true)]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
		[System.ComponentModel.DataAnnotations.Required()]
		public override int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}

		private int _Code;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Code")]
		[System.ComponentModel.DataAnnotations.Required()]
		public virtual int Code
		{
			get
			{
				return _Code;
			}
			set
			{
				var oldValue = _Code;
				_Code = value;
				// Checked after assignment, as with Onvan; the notice below is raised only if
				// validation returns normally.
				Validate_Integer("Code", Code);
				OnPropertyChanged("Code", oldValue, value);
			}
		}

		private string _Onvan;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Onvan", IsTitleProperty = true)]
		[System.ComponentModel.DataAnnotations.Required()]
		public virtual string Onvan
		{
			get
			{
				return _Onvan;
			}
			set
			{
				var oldValue = _Onvan;
				_Onvan = value;
				// Validation runs after the field has already been assigned, so the stored value
				// and the change notice both follow even while the value is being checked.
				Validate_String("Onvan", Onvan);
				OnPropertyChanged("Onvan", oldValue, value);
				// When a sister entity is attached, its Onvan is kept equal to this one on every
				// assignment. No other property is mirrored this way.
				if (SisterEntity != null) GoroohTarafHesabSisterEntity.Onvan = value;
			}
		}

		private string _Tozihat;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Tozihat")]
		public virtual string Tozihat
		{
			get
			{
				return _Tozihat;
			}
			set
			{
				var oldValue = _Tozihat;
				_Tozihat = value;
				OnPropertyChanged("Tozihat", oldValue, value);
			}
		}

	    private System.Collections.Generic.IList<GoroohTarafHesab> _PersistentZeirGorohha = new System.Collections.Generic.List<GoroohTarafHesab>();
		/// <summary>
		/// این پراپرتی دارای لیستی از نوع پراپرتی نا قابل ایجاد است
		/// {\verb get ; set ; }
		/// </summary>
	    [Mercury.Framework.EntityPropertyInfoAttribute(Name = "ZeirGorohha", KeyColumns = "GoroohPedarID")]
		public virtual System.Collections.Generic.IList<GoroohTarafHesab> PersistentZeirGorohha
		{
			get
			{
				return _PersistentZeirGorohha;
			}
			set
			{
				_PersistentZeirGorohha = value;
			}
		}

	    private Commons.Reactive.EList<GoroohTarafHesab> _ZeirGorohha; 
		/// <summary>
		/// این پراپرتی دارای لیستی از نوع پراپرتی ها و مجموعه هاست
		/// {\verb get ; set ; }
		/// </summary>
		public virtual Commons.Reactive.EList<GoroohTarafHesab> ZeirGorohha
		{
			get
			{
				// The wrapper is built once, on first read, from whatever PersistentZeirGorohha
				// holds at that moment. Replacing PersistentZeirGorohha afterwards does not
				// refresh this wrapper, so the two lists can drift apart.
				if (_ZeirGorohha == null)
				{
					_ZeirGorohha = PersistentZeirGorohha.ToEList(true);
					// Subscribing here is what makes additions through the wrapper set the child's
					// parent and run AfterCreation. A list that bypasses this getter gets neither.
					_ZeirGorohha.ListChanged += ZeirGorohhaChanged;
				}
				return _ZeirGorohha;
			}
			set
			{
				// Any earlier read of ZeirGorohha, including through ZeirGorohhaAvailable or
				// Validate callers that touch the wrapper, has already built the list, so this
				// setter only works before the first read.
				if (_ZeirGorohha != null)
				   	throw new System.ApplicationException("This property isn't updatable after initialization");
				_ZeirGorohha = value;
				// The persistent list is swapped for one derived from the new wrapper, keeping the
				// mapped collection and the wrapper on the same items. The subscription must
				// follow so later changes raise notices.
				PersistentZeirGorohha = _ZeirGorohha.OfType<GoroohTarafHesab>(false);
				_ZeirGorohha.ListChanged += ZeirGorohhaChanged;
				OnCollectionChanged("ZeirGorohha", ZeirGorohha);
			}
		}

		private void ZeirGorohhaChanged(object sender, System.ComponentModel.ListChangedEventArgs args)
		{
			// Every kind of list change raises the collection notice, not only additions. Removals
			// and moves notify but do not clear the removed child's parent reference.
			OnCollectionChanged("ZeirGorohha", ZeirGorohha);
			if (args.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
			{
				// Only additions are handled, using NewIndex to find the added child. It sets that
				// child's GoroohPedar back to this group so both sides of the relation agree
				// before AfterCreation runs.
				this.UpdateCollectionReferenceToParent(ZeirGorohha, args.NewIndex, "GoroohPedar");
				ZeirGorohha[args.NewIndex].AfterCreation();
			}
		}

	    private System.Collections.Generic.IList<TarafHesab> _PersistentTarafHesabHa = new System.Collections.Generic.List<TarafHesab>();
		/// <summary>
		/// این پراپرتی دارای لیستی از نوع پراپرتی نا قابل ایجاد است
		/// {\verb get ; set ; }
		/// </summary>
	    [Mercury.Framework.EntityPropertyInfoAttribute(Name = "TarafHesabHa", KeyColumns = "GoroohID")]
		public virtual System.Collections.Generic.IList<TarafHesab> PersistentTarafHesabHa
		{
			get
			{
				return _PersistentTarafHesabHa;
			}
			set
			{
				_PersistentTarafHesabHa = value;
			}
		}

	    private Commons.Reactive.EList<TarafHesab> _TarafHesabHa; 
		/// <summary>
		/// این پراپرتی دارای لیستی از نوع پراپرتی ها و مجموعه هاست
		/// {\verb get ; set ; }
		/// </summary>
		public virtual Commons.Reactive.EList<TarafHesab> TarafHesabHa
		{
			get
			{
				// Same rule as ZeirGorohha: built once from the current PersistentTarafHesabHa,
				// and later replacement of the persistent list is not reflected here.
				if (_TarafHesabHa == null)
				{
					_TarafHesabHa = PersistentTarafHesabHa.ToEList(true);
					_TarafHesabHa.ListChanged += TarafHesabHaChanged;
				}
				return _TarafHesabHa;
			}
			set
			{
				// Throws once the wrapper exists, which includes after any read of TarafHesabHa or
				// TarafHesabHaAvailable.
				if (_TarafHesabHa != null)
				   	throw new System.ApplicationException("This property isn't updatable after initialization");
				_TarafHesabHa = value;
				// Keeps the mapped list and the wrapper pointing at the same members, then
				// subscribes so additions are linked back to this group.
				PersistentTarafHesabHa = _TarafHesabHa.OfType<TarafHesab>(false);
				_TarafHesabHa.ListChanged += TarafHesabHaChanged;
				OnCollectionChanged("TarafHesabHa", TarafHesabHa);
			}
		}

		private void TarafHesabHaChanged(object sender, System.ComponentModel.ListChangedEventArgs args)
		{
			OnCollectionChanged("TarafHesabHa", TarafHesabHa);
			if (args.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
			{
				// Added members get their Gorooh reference set to this group, and then
				// AfterCreation runs on them. Other change types only raise the notice.
				this.UpdateCollectionReferenceToParent(TarafHesabHa, args.NewIndex, "Gorooh");
				TarafHesabHa[args.NewIndex].AfterCreation();
			}
		} 
		#endregion

		#region Availables

		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Code
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool CodeAvailable
		{
			get
			{
				// A Code of 0 is reported as not available, so 0 cannot be told apart from an
				// unset code.
				return Code != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Onvan
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool OnvanAvailable
		{
			get
			{
				// Only null counts as missing; an empty Onvan is reported as available.
				return Onvan != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Tozihat
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TozihatAvailable
		{
			get
			{
				return Tozihat != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// ZeirGorohha
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool ZeirGorohhaAvailable
		{
			get
			{
				// Reading this builds the wrapper list on first use, which from then on blocks the
				// ZeirGorohha setter.
				return ZeirGorohha.Count > 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// TarafHesabHa
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TarafHesabHaAvailable
		{
			get
			{
				// Same side effect as ZeirGorohhaAvailable: the first read creates the
				// TarafHesabHa wrapper and blocks its setter.
				return TarafHesabHa.Count > 0;
			}
		}
		#endregion

        #region For Bi-Directional Navigation Properties

		/// <summary>
		/// For Bi-Directional Navigation (Non PersistentProperty)
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "GoroohPedar", ManyToOneColumns = "GoroohPedarID")]
		public virtual GoroohTarafHesab GoroohPedar
		{
			get
			{
				return _GoroohPedar;
			}
			set
			{
				var oldValue = _GoroohPedar;
				_GoroohPedar = value;
				// With ForeignKeyInsertUpdate set, the navigation reference changes but
				// GoroohPedarID is left as it was, so the two can disagree until the key is set
				// separately.
				if (!ForeignKeyInsertUpdate)
				{
					// The parent's ID is copied at the moment of assignment. If the parent's ID
					// changes later, for example once it is stored, this key keeps the old number.
					// A null parent clears the key to null, which marks a top-level group.
					if (_GoroohPedar != null) GoroohPedarID = _GoroohPedar.ID; else GoroohPedarID = default(int?);
				}
				OnPropertyChanged("GoroohPedar", oldValue, value);
			}
		}

		private GoroohTarafHesab _GoroohPedar;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "GoroohPedarID", IsForeignKeyProperty = true)]
		public virtual int? GoroohPedarID { get; set; }

		/// <summary>
		/// This flag indicates whether GoroohPedar property has a value or not.
		/// </summary>
		public virtual bool GoroohPedarAvailable
		{
			get
			{
				return GoroohPedar != null;
			}
		}


		/// <summary>
		/// کلید مجازی درج
		/// </summary>
		public virtual GoroohTarafHesab GoroohTarafHesabSisterEntity
		{
			get
			{
				// The cast fails at run time if SisterEntity holds an object of another type.
				return (GoroohTarafHesab)SisterEntity;
			}
			set
			{
				SisterEntity = value;
			}
		}


		#endregion

		#region Methods

		public override string Title
		{
			get
			{
				// Follows Onvan directly, so Title is null whenever Onvan is null.
				return Onvan;
			}
		}

		public override string Identifier
		{
			get
			{
				return ID.ToString();
			}
		}

		public GoroohTarafHesab()
		{
			;
		}

		/// <summary>
		/// The full check repeats the per-property checks for Code and Onvan, then checks both
		/// child lists. It uses the persistent lists, so it does not force the wrapper lists to be
		/// built.
		/// </summary>
		public override void Validate()
		{
			Validate_Integer("Code", Code);
			Validate_String("Onvan", Onvan);
			// The persistent lists are validated rather than the wrappers, keeping Validate free
			// of the wrapper-creation side effect.
			Validate("ZeirGorohha", PersistentZeirGorohha);
			Validate("TarafHesabHa", PersistentTarafHesabHa);
			base.Validate();
		}
		#endregion
	}

	#endregion

	#region KholasehTafsiliKala

	/// <summary>
	/// خلاصه کالاهای تفصیلی - برای طراحی گزارش ها
	/// </summary>
	[Mercury.Framework.EntityInfoAttribute(Name = "KholasehTafsiliKala", View="KholasehTafsiliKalaView")]
	public class KholasehTafsiliKala : Mercury.Framework.EntityObject
	{
		#region Properties

		private int _ID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ID", Identifier = true)]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
		[System.ComponentModel.DataAnnotations.Required()]
		public override int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}

		private int _KalaID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "KalaID")]
		public virtual int KalaID
		{
			get
			{
				return _KalaID;
			}
			set
			{
				var oldValue = _KalaID;
				_KalaID = value;
				OnPropertyChanged("KalaID", oldValue, value);
			}
		}

		private string _OnvanKala;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "OnvanKala")]
		public virtual string OnvanKala
		{
			get
			{
				return _OnvanKala;
			}
			set
			{
				var oldValue = _OnvanKala;
				_OnvanKala = value;
				OnPropertyChanged("OnvanKala", oldValue, value);
			}
		}

		private string _Barcode;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Barcode")]
		public virtual string Barcode
		{
			get
			{
				return _Barcode;
			}
			set
			{
				var oldValue = _Barcode;
				_Barcode = value;
				OnPropertyChanged("Barcode", oldValue, value);
			}
		}

		private decimal _MojoodiAvalDoreh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "MojoodiAvalDoreh")]
		public virtual decimal MojoodiAvalDoreh
		{
			get
			{
				return _MojoodiAvalDoreh;
			}
			set
			{
				var oldValue = _MojoodiAvalDoreh;
				_MojoodiAvalDoreh = value;
				OnPropertyChanged("MojoodiAvalDoreh", oldValue, value);
			}
		}

		private decimal _RialAvalDoreh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialAvalDoreh")]
		public virtual decimal RialAvalDoreh
		{
			get
			{
				return _RialAvalDoreh;
			}
			set
			{
				var oldValue = _RialAvalDoreh;
				_RialAvalDoreh = value;
				OnPropertyChanged("RialAvalDoreh", oldValue, value);
			}
		}

		private decimal _Voroodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Voroodi")]
		public virtual decimal Voroodi
		{
			get
			{
				return _Voroodi;
			}
			set
			{
				var oldValue = _Voroodi;
				_Voroodi = value;
				OnPropertyChanged("Voroodi", oldValue, value);
			}
		}

		private decimal _RialVoroodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialVoroodi")]
		public virtual decimal RialVoroodi
		{
			get
			{
				return _RialVoroodi;
			}
			set
			{
				var oldValue = _RialVoroodi;
				_RialVoroodi = value;
				OnPropertyChanged("RialVoroodi", oldValue, value);
			}
		}

		private decimal _Khorooji;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Khorooji")]
		public virtual decimal Khorooji
		{
			get
			{
				return _Khorooji;
			}
			set
			{
				var oldValue = _Khorooji;
				_Khorooji = value;
				OnPropertyChanged("Khorooji", oldValue, value);
			}
		}

		private decimal _RialKhorooji;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialKhorooji")]
		public virtual decimal RialKhorooji
		{
			get
			{
				return _RialKhorooji;
			}
			set
			{
				var oldValue = _RialKhorooji;
				_RialKhorooji = value;
				OnPropertyChanged("RialKhorooji", oldValue, value);
			}
		}

		private decimal _Mojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Mojoodi")]
		public virtual decimal Mojoodi
		{
			get
			{
				return _Mojoodi;
			}
			set
			{
				var oldValue = _Mojoodi;
				_Mojoodi = value;
				OnPropertyChanged("Mojoodi", oldValue, value);
			}
		}

		private decimal _RialMojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialMojoodi")]
		public virtual decimal RialMojoodi
		{
			get
			{
				return _RialMojoodi;
			}
			set
			{
				var oldValue = _RialMojoodi;
				_RialMojoodi = value;
				OnPropertyChanged("RialMojoodi", oldValue, value);
			}
		}

		private decimal _ArzMojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ArzMojoodi")]
		public virtual decimal ArzMojoodi
		{
			get
			{
				return _ArzMojoodi;
			}
			set
			{
				var oldValue = _ArzMojoodi;
				_ArzMojoodi = value;
				OnPropertyChanged("ArzMojoodi", oldValue, value);
			}
		}

		private long _KalaCode;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "KalaCode")]
		public virtual long KalaCode
		{
			get
			{
				return _KalaCode;
			}
			set
			{
				var oldValue = _KalaCode;
				_KalaCode = value;
				OnPropertyChanged("KalaCode", oldValue, value);
			}
		}

		private int _AnbarID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "AnbarID")]
		public virtual int AnbarID
		{
			get
			{
				return _AnbarID;
			}
			set
			{
				var oldValue = _AnbarID;
				_AnbarID = value;
				OnPropertyChanged("AnbarID", oldValue, value);
			}
		}

		private int _SandooghdarID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "SandooghdarID")]
		public virtual int SandooghdarID
		{
			get
			{
				return _SandooghdarID;
			}
			set
			{
				var oldValue = _SandooghdarID;
				_SandooghdarID = value;
				OnPropertyChanged("SandooghdarID", oldValue, value);
			}
		}
		#endregion

		#region Availables

		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// KalaID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KalaIDAvailable
		{
			get
			{
				return KalaID != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// OnvanKala
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool OnvanKalaAvailable
		{
			get
			{
				return OnvanKala != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Barcode
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool BarcodeAvailable
		{
			get
			{
				return Barcode != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// MojoodiAvalDoreh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool MojoodiAvalDorehAvailable
		{
			get
			{
				// Each decimal Available check treats exactly zero as missing. A real zero balance
				// or movement therefore reads the same as an unset one.
				return MojoodiAvalDoreh != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialAvalDoreh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialAvalDorehAvailable
		{
			get
			{
				return RialAvalDoreh != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Voroodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool VoroodiAvailable
		{
			get
			{
				return Voroodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialVoroodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialVoroodiAvailable
		{
			get
			{
				return RialVoroodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Khorooji
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KhoroojiAvailable
		{
			get
			{
				return Khorooji != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialKhorooji
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialKhoroojiAvailable
		{
			get
			{
				return RialKhorooji != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Mojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool MojoodiAvailable
		{
			get
			{
				return Mojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialMojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialMojoodiAvailable
		{
			get
			{
				return RialMojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// ArzMojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool ArzMojoodiAvailable
		{
			get
			{
				return ArzMojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// KalaCode
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KalaCodeAvailable
		{
			get
			{
				// KalaCode is a long, unlike the int KalaID; 0 counts as not available.
				return KalaCode != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// AnbarID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool AnbarIDAvailable
		{
			get
			{
				return AnbarID != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// SandooghdarID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool SandooghdarIDAvailable
		{
			get
			{
				return SandooghdarID != 0;
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// No Title override is shown here, unlike GoroohTarafHesab.
		/// </summary>
		public override string Identifier
		{
			get
			{
				return ID.ToString();
			}
		}

		public KholasehTafsiliKala()
		{
			;
		}
		#endregion
	}

	#endregion

	#region TafsiliKala

	/// <summary>
	/// کالاهای تفصیلی - برای طراحی گزارش ها
	/// </summary>
	[Mercury.Framework.EntityInfoAttribute(Name = "TafsiliKala", View="TafsiliKalaView")]
	public class TafsiliKala : Mercury.Framework.EntityObject
	{
		#region Properties

		private int _ID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ID", Identifier = true)]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
		[System.ComponentModel.DataAnnotations.Required()]
		public override int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}

		private int _KalaID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "KalaID")]
		public virtual int KalaID
		{
			get
			{
				return _KalaID;
			}
			set
			{
				var oldValue = _KalaID;
				_KalaID = value;
				OnPropertyChanged("KalaID", oldValue, value);
			}
		}

		/// <summary>
		/// Tarikh is held as a string, so any ordering or comparison of dates here is textual.
		/// </summary>
		private string _Tarikh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Tarikh")]
		public virtual string Tarikh
		{
			get
			{
				return _Tarikh;
			}
			set
			{
				var oldValue = _Tarikh;
				_Tarikh = value;
				OnPropertyChanged("Tarikh", oldValue, value);
			}
		}

		private int _ShomarehSanad;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ShomarehSanad")]
		public virtual int ShomarehSanad
		{
			get
			{
				return _ShomarehSanad;
			}
			set
			{
				var oldValue = _ShomarehSanad;
				_ShomarehSanad = value;
				OnPropertyChanged("ShomarehSanad", oldValue, value);
			}
		}

		private string _Type;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Type")]
		public virtual string Type
		{
			get
			{
				return _Type;
			}
			set
			{
				var oldValue = _Type;
				_Type = value;
				OnPropertyChanged("Type", oldValue, value);
			}
		}

		private int _TeieDoreh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "TeieDoreh")]
		public virtual int TeieDoreh
		{
			get
			{
				return _TeieDoreh;
			}
			set
			{
				var oldValue = _TeieDoreh;
				_TeieDoreh = value;
				OnPropertyChanged("TeieDoreh", oldValue, value);
			}
		}

		private decimal _Voroodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Voroodi")]
		public virtual decimal Voroodi
		{
			get
			{
				return _Voroodi;
			}
			set
			{
				var oldValue = _Voroodi;
				_Voroodi = value;
				OnPropertyChanged("Voroodi", oldValue, value);
			}
		}

		private decimal _RialVoroodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialVoroodi")]
		public virtual decimal RialVoroodi
		{
			get
			{
				return _RialVoroodi;
			}
			set
			{
				var oldValue = _RialVoroodi;
				_RialVoroodi = value;
				OnPropertyChanged("RialVoroodi", oldValue, value);
			}
		}

		private decimal _Khorooji;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Khorooji")]
		public virtual decimal Khorooji
		{
			get
			{
				return _Khorooji;
			}
			set
			{
				var oldValue = _Khorooji;
				_Khorooji = value;
				OnPropertyChanged("Khorooji", oldValue, value);
			}
		}

		private decimal _RialKhorooji;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialKhorooji")]
		public virtual decimal RialKhorooji
		{
			get
			{
				return _RialKhorooji;
			}
			set
			{
				var oldValue = _RialKhorooji;
				_RialKhorooji = value;
				OnPropertyChanged("RialKhorooji", oldValue, value);
			}
		}

		private decimal _AvalDoreh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "AvalDoreh")]
		public virtual decimal AvalDoreh
		{
			get
			{
				return _AvalDoreh;
			}
			set
			{
				var oldValue = _AvalDoreh;
				_AvalDoreh = value;
				OnPropertyChanged("AvalDoreh", oldValue, value);
			}
		}

		private decimal _RialAvalDoreh;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialAvalDoreh")]
		public virtual decimal RialAvalDoreh
		{
			get
			{
				return _RialAvalDoreh;
			}
			set
			{
				var oldValue = _RialAvalDoreh;
				_RialAvalDoreh = value;
				OnPropertyChanged("RialAvalDoreh", oldValue, value);
			}
		}

		private decimal _Mojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Mojoodi")]
		public virtual decimal Mojoodi
		{
			get
			{
				return _Mojoodi;
			}
			set
			{
				var oldValue = _Mojoodi;
				_Mojoodi = value;
				OnPropertyChanged("Mojoodi", oldValue, value);
			}
		}

		private decimal _RialMojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "RialMojoodi")]
		public virtual decimal RialMojoodi
		{
			get
			{
				return _RialMojoodi;
			}
			set
			{
				var oldValue = _RialMojoodi;
				_RialMojoodi = value;
				OnPropertyChanged("RialMojoodi", oldValue, value);
			}
		}

		private decimal _ArzMojoodi;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ArzMojoodi")]
		public virtual decimal ArzMojoodi
		{
			get
			{
				return _ArzMojoodi;
			}
			set
			{
				var oldValue = _ArzMojoodi;
				_ArzMojoodi = value;
				OnPropertyChanged("ArzMojoodi", oldValue, value);
			}
		}

		private string _NoeSanad;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "NoeSanad")]
		public virtual string NoeSanad
		{
			get
			{
				return _NoeSanad;
			}
			set
			{
				var oldValue = _NoeSanad;
				_NoeSanad = value;
				OnPropertyChanged("NoeSanad", oldValue, value);
			}
		}

		private long _KalaCode;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "KalaCode")]
		public virtual long KalaCode
		{
			get
			{
				return _KalaCode;
			}
			set
			{
				var oldValue = _KalaCode;
				_KalaCode = value;
				OnPropertyChanged("KalaCode", oldValue, value);
			}
		}

		private string _TarafHesabName;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "TarafHesabName")]
		public virtual string TarafHesabName
		{
			get
			{
				return _TarafHesabName;
			}
			set
			{
				var oldValue = _TarafHesabName;
				_TarafHesabName = value;
				OnPropertyChanged("TarafHesabName", oldValue, value);
			}
		}

		private int _AnbarID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "AnbarID")]
		public virtual int AnbarID
		{
			get
			{
				return _AnbarID;
			}
			set
			{
				var oldValue = _AnbarID;
				_AnbarID = value;
				OnPropertyChanged("AnbarID", oldValue, value);
			}
		}

		private int _SanadID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "SanadID")]
		public virtual int SanadID
		{
			get
			{
				return _SanadID;
			}
			set
			{
				var oldValue = _SanadID;
				_SanadID = value;
				OnPropertyChanged("SanadID", oldValue, value);
			}
		}

		private int _SandooghdarID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "SandooghdarID")]
		public virtual int SandooghdarID
		{
			get
			{
				return _SandooghdarID;
			}
			set
			{
				var oldValue = _SandooghdarID;
				_SandooghdarID = value;
				OnPropertyChanged("SandooghdarID", oldValue, value);
			}
		}
		#endregion

		#region Availables

		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// KalaID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KalaIDAvailable
		{
			get
			{
				return KalaID != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Tarikh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TarikhAvailable
		{
			get
			{
				// Null is the only missing value; an empty Tarikh counts as present.
				return Tarikh != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// ShomarehSanad
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool ShomarehSanadAvailable
		{
			get
			{
				return ShomarehSanad != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Type
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TypeAvailable
		{
			get
			{
				return Type != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// TeieDoreh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TeieDorehAvailable
		{
			get
			{
				// A TeieDoreh of 0 reads as not available.
				return TeieDoreh != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Voroodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool VoroodiAvailable
		{
			get
			{
				return Voroodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialVoroodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialVoroodiAvailable
		{
			get
			{
				return RialVoroodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Khorooji
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KhoroojiAvailable
		{
			get
			{
				return Khorooji != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialKhorooji
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialKhoroojiAvailable
		{
			get
			{
				return RialKhorooji != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// AvalDoreh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool AvalDorehAvailable
		{
			get
			{
				return AvalDoreh != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialAvalDoreh
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialAvalDorehAvailable
		{
			get
			{
				return RialAvalDoreh != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Mojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool MojoodiAvailable
		{
			get
			{
				return Mojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// RialMojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool RialMojoodiAvailable
		{
			get
			{
				return RialMojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// ArzMojoodi
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool ArzMojoodiAvailable
		{
			get
			{
				return ArzMojoodi != decimal.Zero;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// NoeSanad
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool NoeSanadAvailable
		{
			get
			{
				return NoeSanad != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// KalaCode
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool KalaCodeAvailable
		{
			get
			{
				return KalaCode != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// TarafHesabName
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool TarafHesabNameAvailable
		{
			get
			{
				return TarafHesabName != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// AnbarID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool AnbarIDAvailable
		{
			get
			{
				return AnbarID != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// SanadID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool SanadIDAvailable
		{
			get
			{
				// SanadID of 0 is treated as no document.
				return SanadID != 0;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// SandooghdarID
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool SandooghdarIDAvailable
		{
			get
			{
				return SandooghdarID != 0;
			}
		}
		#endregion
		#region Methods

		public override string Identifier
		{
			get
			{
				return ID.ToString();
			}
		}

		public TafsiliKala()
		{
			;
		}
		#endregion
	}

	#endregion

	#region HesabMoein

	/// <summary>
	/// حساب های معین
	/// </summary>
	[Mercury.Framework.EntityInfoAttribute(Name = "HesabMoein")]
	public class HesabMoein : Mercury.Framework.EntityObject
	{
		#region Properties

		private int _ID;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "ID", Identifier = true)]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
		[System.ComponentModel.DataAnnotations.Required()]
		public override int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				var oldValue = _ID;
				_ID = value;
				OnPropertyChanged("ID", oldValue, value);
			}
		}

		/// <summary>
		/// Onvan is checked on every assignment and again in Validate, and it is marked Required.
		/// </summary>
		private string _Onvan;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Onvan")]
		[System.ComponentModel.DataAnnotations.Required()]
		public virtual string Onvan
		{
			get
			{
				return _Onvan;
			}
			set
			{
				var oldValue = _Onvan;
				_Onvan = value;
				// Validation follows the assignment, so the field holds the new value before the
				// check runs.
				Validate_String("Onvan", Onvan);
				OnPropertyChanged("Onvan", oldValue, value);
			}
		}

		private int _Moein;
		/// <summary>
		/// {\verb get ; set ; }
		/// </summary>
		[Mercury.Framework.EntityPropertyInfoAttribute(Name = "Moein")]
		[System.ComponentModel.DataAnnotations.Required()]
		public virtual int Moein
		{
			get
			{
				return _Moein;
			}
			set
			{
				var oldValue = _Moein;
				_Moein = value;
				// Checked after assignment, before the change notice.
				Validate_Integer("Moein", Moein);
				OnPropertyChanged("Moein", oldValue, value);
			}
		}
		#endregion

		#region Availables

		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Onvan
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool OnvanAvailable
		{
			get
			{
				return Onvan != null;
			}
		}
		
		/// <summary>
		/// این پراپرتی نشان می دهد پراپرتی 
		/// Moein
		/// دارای مقدار هست یا خیر
		/// </summary>
		public virtual bool MoeinAvailable
		{
			get
			{
				// A Moein of 0 is reported as not available even though the property is Required.
				return Moein != 0;
			}
		}
		#endregion
		#region Methods

		public override string Identifier
		{
			get
			{
				return ID.ToString();
			}
		}

		public HesabMoein()
		{
			;
		}

		/// <summary>
		/// The per-property checks are repeated so that an entity whose fields were never assigned
		/// through the setters is still checked before base validation.
		/// </summary>
		public override void Validate()
		{
			Validate_String("Onvan", Onvan);
			Validate_Integer("Moein", Moein);
			base.Validate();
		}
		#endregion
	}

	#endregion
}
