/*
 * Holds sixteen int values as a keyless Parameters entity, each in a private field with a virtual
 * property that stores the assigned value and then passes old and new values to OnPropertyChanged.
 * Every value starts at 0, and each matching Available property reports true only when its value
 * is non-zero. The class performs no arithmetic, range checks or validation of its own. Any change
 * in these values comes from code assigning the properties, and every assignment raises a
 * notification whether or not the value differs.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;

using Mercury.Framework;
using Mercury.Json.Serialization;
using Commons.Foundation;

namespace Forooshgah {
  /// <summary>
  /// @brief  <see cref="Forooshgah.SanadStates:SanadStates.cs"/> .
  /// @file  Entities_Core/SanadStates.cs
  /// @class  Forooshgah.SanadStates
  /// @see:  Mercury.Framework.Parameters
  /// </summary>
  [EntityInfo(Name = "SanadStates", HasKey = false)]
  public class SanadStates : Parameters {
    //ORDERed-PROPERTY_REGION Begin1
    #region OrdeRED Property members
    private  int _AkharinShomarehSanad;
    /// <summary>
    /// Starts at 0, which AkharinShomarehSanadAvailable treats as absent. Assigning 12 makes it
    /// report true, and assigning 0 again makes it false while the notification carries old 12 and
    /// new 0.
    /// </summary>
    [EntityPropertyInfo(Name = "AkharinShomarehSanad")]
    public virtual int AkharinShomarehSanad 
    {
      get{return _AkharinShomarehSanad;} 
      set
      {
        // Boxing the current int into an object before the assignment keeps the previous value for
        // the change notification after the field has been replaced.
        object oldValue = _AkharinShomarehSanad;
        _AkharinShomarehSanad = value;
        OnPropertyChanged("AkharinShomarehSanad", oldValue, value);
      } 
    }

    /// <summary>
    /// No bounds are enforced, so negative values are stored and, being non-zero, count as
    /// available just like positive ones.
    /// </summary>
    private  int _AkharinShomarehFactor;
    [EntityPropertyInfo(Name = "AkharinShomarehFactor")]
    public virtual int AkharinShomarehFactor 
    {
      get{return _AkharinShomarehFactor;} 
      set
      {
        object oldValue = _AkharinShomarehFactor;
        _AkharinShomarehFactor = value;
        OnPropertyChanged("AkharinShomarehFactor", oldValue, value);
      } 
    }

    /// <summary>
    /// Each property here is independent: setting one neither reads nor changes any other, so
    /// keeping several values consistent is left to the caller.
    /// </summary>
    private  int _AkharinShomarehSanadTasvieh;
    [EntityPropertyInfo(Name = "AkharinShomarehSanadTasvieh")]
    public virtual int AkharinShomarehSanadTasvieh 
    {
      get{return _AkharinShomarehSanadTasvieh;} 
      set
      {
        object oldValue = _AkharinShomarehSanadTasvieh;
        _AkharinShomarehSanadTasvieh = value;
        OnPropertyChanged("AkharinShomarehSanadTasvieh", oldValue, value);
      } 
    }

    /// <summary>
    /// As with the others, the setter does not compare old and new values, so writing the current
    /// value again still raises a change notification.
    /// </summary>
    private  int _AkharinShomarehDaryaft;
    [EntityPropertyInfo(Name = "AkharinShomarehDaryaft")]
    public virtual int AkharinShomarehDaryaft 
    {
      get{return _AkharinShomarehDaryaft;} 
      set
      {
        object oldValue = _AkharinShomarehDaryaft;
        _AkharinShomarehDaryaft = value;
        OnPropertyChanged("AkharinShomarehDaryaft", oldValue, value);
      } 
    }

    /// <summary>
    /// The int field cannot be null, so 0 is the only state that marks this value as not set.
    /// </summary>
    private  int _AkharinShomarehSanadHesabSandooghdar;
    [EntityPropertyInfo(Name = "AkharinShomarehSanadHesabSandooghdar")]
    public virtual int AkharinShomarehSanadHesabSandooghdar 
    {
      get{return _AkharinShomarehSanadHesabSandooghdar;} 
      set
      {
        object oldValue = _AkharinShomarehSanadHesabSandooghdar;
        _AkharinShomarehSanadHesabSandooghdar = value;
        OnPropertyChanged("AkharinShomarehSanadHesabSandooghdar", oldValue, value);
      } 
    }

    /// <summary>
    /// Any int is accepted, up to int.MaxValue. The setter does no arithmetic, so no overflow can
    /// arise here.
    /// </summary>
    private  int _AkharinShomarehPardakht;
    [EntityPropertyInfo(Name = "AkharinShomarehPardakht")]
    public virtual int AkharinShomarehPardakht 
    {
      get{return _AkharinShomarehPardakht;} 
      set
      {
        object oldValue = _AkharinShomarehPardakht;
        _AkharinShomarehPardakht = value;
        OnPropertyChanged("AkharinShomarehPardakht", oldValue, value);
      } 
    }

    /// <summary>
    /// Follows the same pattern: store the value, then report the change under the literal name
    /// passed here. Renaming the property leaves that string unchanged unless it is edited too.
    /// </summary>
    private  int _AkharinShomarehSanadMaliat;
    [EntityPropertyInfo(Name = "AkharinShomarehSanadMaliat")]
    public virtual int AkharinShomarehSanadMaliat 
    {
      get{return _AkharinShomarehSanadMaliat;} 
      set
      {
        object oldValue = _AkharinShomarehSanadMaliat;
        _AkharinShomarehSanadMaliat = value;
        OnPropertyChanged("AkharinShomarehSanadMaliat", oldValue, value);
      } 
    }

    /// <summary>
    /// Starts at 0 and so is unavailable on a new instance until a non-zero value is assigned.
    /// </summary>
    private  int _AkharinShomarehFactorForoosh;
    [EntityPropertyInfo(Name = "AkharinShomarehFactorForoosh")]
    public virtual int AkharinShomarehFactorForoosh 
    {
      get{return _AkharinShomarehFactorForoosh;} 
      set
      {
        object oldValue = _AkharinShomarehFactorForoosh;
        _AkharinShomarehFactorForoosh = value;
        OnPropertyChanged("AkharinShomarehFactorForoosh", oldValue, value);
      } 
    }

    /// <summary>
    /// A value of -1 is stored as given and its Available property reports true, since the test is
    /// only against zero.
    /// </summary>
    private  int _AkharinShomarehPishFactorForoosh;
    [EntityPropertyInfo(Name = "AkharinShomarehPishFactorForoosh")]
    public virtual int AkharinShomarehPishFactorForoosh 
    {
      get{return _AkharinShomarehPishFactorForoosh;} 
      set
      {
        object oldValue = _AkharinShomarehPishFactorForoosh;
        _AkharinShomarehPishFactorForoosh = value;
        OnPropertyChanged("AkharinShomarehPishFactorForoosh", oldValue, value);
      } 
    }

    /// <summary>
    /// The property is virtual, as are all the others, so a subclass can override the getter or
    /// setter and change when the notification is raised.
    /// </summary>
    private  int _AkharinShomarehBargashtAzForoosh;
    [EntityPropertyInfo(Name = "AkharinShomarehBargashtAzForoosh")]
    public virtual int AkharinShomarehBargashtAzForoosh 
    {
      get{return _AkharinShomarehBargashtAzForoosh;} 
      set
      {
        object oldValue = _AkharinShomarehBargashtAzForoosh;
        _AkharinShomarehBargashtAzForoosh = value;
        OnPropertyChanged("AkharinShomarehBargashtAzForoosh", oldValue, value);
      } 
    }

    private  int _AkharinShomarehFactorKharid;
    [EntityPropertyInfo(Name = "AkharinShomarehFactorKharid")]
    public virtual int AkharinShomarehFactorKharid 
    {
      get{return _AkharinShomarehFactorKharid;} 
      set
      {
        object oldValue = _AkharinShomarehFactorKharid;
        _AkharinShomarehFactorKharid = value;
        OnPropertyChanged("AkharinShomarehFactorKharid", oldValue, value);
      } 
    }

    /// <summary>
    /// Holds whatever was last assigned; nothing in the class steps it forward or resets it.
    /// </summary>
    private  int _AkharinShomarehOdatKharid;
    [EntityPropertyInfo(Name = "AkharinShomarehOdatKharid")]
    public virtual int AkharinShomarehOdatKharid 
    {
      get{return _AkharinShomarehOdatKharid;} 
      set
      {
        object oldValue = _AkharinShomarehOdatKharid;
        _AkharinShomarehOdatKharid = value;
        OnPropertyChanged("AkharinShomarehOdatKharid", oldValue, value);
      } 
    }

    private  int _AkharinShomarehSanadAnbarGardani;
    [EntityPropertyInfo(Name = "AkharinShomarehSanadAnbarGardani")]
    public virtual int AkharinShomarehSanadAnbarGardani 
    {
      get{return _AkharinShomarehSanadAnbarGardani;} 
      set
      {
        object oldValue = _AkharinShomarehSanadAnbarGardani;
        _AkharinShomarehSanadAnbarGardani = value;
        OnPropertyChanged("AkharinShomarehSanadAnbarGardani", oldValue, value);
      } 
    }

    /// <summary>
    /// The setter raises the notification after the field is updated, so a listener that reads the
    /// property back sees the new value.
    /// </summary>
    private  int _AkharinShomarehSanadAnbar;
    [EntityPropertyInfo(Name = "AkharinShomarehSanadAnbar")]
    public virtual int AkharinShomarehSanadAnbar 
    {
      get{return _AkharinShomarehSanadAnbar;} 
      set
      {
        object oldValue = _AkharinShomarehSanadAnbar;
        _AkharinShomarehSanadAnbar = value;
        OnPropertyChanged("AkharinShomarehSanadAnbar", oldValue, value);
      } 
    }

    /// <summary>
    /// Zero is both the starting value and the not-set marker, so a caller cannot store 0 as a
    /// meaningful value and still have the Available property report it.
    /// </summary>
    private  int _AkharinShomarehSefaresh;
    [EntityPropertyInfo(Name = "AkharinShomarehSefaresh")]
    public virtual int AkharinShomarehSefaresh 
    {
      get{return _AkharinShomarehSefaresh;} 
      set
      {
        object oldValue = _AkharinShomarehSefaresh;
        _AkharinShomarehSefaresh = value;
        OnPropertyChanged("AkharinShomarehSefaresh", oldValue, value);
      } 
    }

    private  int _AkharinShomahreDaftarchehAghsat;
    [EntityPropertyInfo(Name = "AkharinShomahreDaftarchehAghsat")]
    public virtual int AkharinShomahreDaftarchehAghsat 
    {
      get{return _AkharinShomahreDaftarchehAghsat;} 
      set
      {
        object oldValue = _AkharinShomahreDaftarchehAghsat;
        _AkharinShomahreDaftarchehAghsat = value;
        OnPropertyChanged("AkharinShomahreDaftarchehAghsat", oldValue, value);
      } 
    }
    #endregion OrdeRED Property members
    //ORDERed-PROPERTY_REGION End2
    //ORDERed-PROPERTY_REGION Begin3
    #region OrdeRED Property Available
    public virtual bool AkharinShomarehSanadAvailable
    {
      // Each Available getter compares with 0 through the property, not the field, so an
      // overriding getter also changes what this reports.
      get{return (AkharinShomarehSanad != 0);}
    }
    public virtual bool AkharinShomarehFactorAvailable
    {
      get{return (AkharinShomarehFactor != 0);}
    }
    public virtual bool AkharinShomarehSanadTasviehAvailable
    {
      get{return (AkharinShomarehSanadTasvieh != 0);}
    }
    public virtual bool AkharinShomarehDaryaftAvailable
    {
      get{return (AkharinShomarehDaryaft != 0);}
    }
    public virtual bool AkharinShomarehSanadHesabSandooghdarAvailable
    {
      get{return (AkharinShomarehSanadHesabSandooghdar != 0);}
    }
    public virtual bool AkharinShomarehPardakhtAvailable
    {
      get{return (AkharinShomarehPardakht != 0);}
    }
    public virtual bool AkharinShomarehSanadMaliatAvailable
    {
      get{return (AkharinShomarehSanadMaliat != 0);}
    }
    public virtual bool AkharinShomarehFactorForooshAvailable
    {
      get{return (AkharinShomarehFactorForoosh != 0);}
    }
    public virtual bool AkharinShomarehPishFactorForooshAvailable
    {
      get{return (AkharinShomarehPishFactorForoosh != 0);}
    }
    public virtual bool AkharinShomarehBargashtAzForooshAvailable
    {
      get{return (AkharinShomarehBargashtAzForoosh != 0);}
    }
    public virtual bool AkharinShomarehFactorKharidAvailable
    {
      get{return (AkharinShomarehFactorKharid != 0);}
    }
    public virtual bool AkharinShomarehOdatKharidAvailable
    {
      get{return (AkharinShomarehOdatKharid != 0);}
    }
    public virtual bool AkharinShomarehSanadAnbarGardaniAvailable
    {
      get{return (AkharinShomarehSanadAnbarGardani != 0);}
    }
    public virtual bool AkharinShomarehSanadAnbarAvailable
    {
      get{return (AkharinShomarehSanadAnbar != 0);}
    }
    public virtual bool AkharinShomarehSefareshAvailable
    {
      get{return (AkharinShomarehSefaresh != 0);}
    }
    public virtual bool AkharinShomahreDaftarchehAghsatAvailable
    {
      // The last of the sixteen checks; none of them depends on any other value.
      get{return (AkharinShomahreDaftarchehAghsat != 0);}
    }
    #endregion OrdeRED Property Available
    //ORDERed-PROPERTY_REGION End4

    public SanadStates(){
    }
  }//class
}//namespace
