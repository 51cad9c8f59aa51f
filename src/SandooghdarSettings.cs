/*
 * Keeps a single int setting, SandooghdarPishfarzID, in a keyless Parameters entity. The setter
 * stores the value and reports old and new values through OnPropertyChanged.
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
  /// @brief  <see cref="Forooshgah.SandooghdarSettings:SandooghdarSettings.cs"/> .
  /// @file  Entities_Core/SandooghdarSettings.cs
  /// @class  Forooshgah.SandooghdarSettings
  /// @see:  Mercury.Framework.Parameters
  /// </summary>
  [EntityInfo(Name = "SandooghdarSettings", HasKey = false)]
  public class SandooghdarSettings : Parameters {
    //ORDERed-PROPERTY_REGION Begin1
    #region OrdeRED Property members
    private  int _SandooghdarPishfarzID;
    /// <summary>
    /// Held as a plain int with no linked object, so nothing here checks that the ID refers to a
    /// record. It starts at 0, which SandooghdarPishfarzIDAvailable reports as not set, and any
    /// non-zero value, including a negative one, reports as set.
    /// </summary>
    [EntityPropertyInfo(Name = "SandooghdarPishfarzID")]
    public virtual int SandooghdarPishfarzID 
    {
      get{return _SandooghdarPishfarzID;} 
      set
      {
        object oldValue = _SandooghdarPishfarzID;
        _SandooghdarPishfarzID = value;
        OnPropertyChanged("SandooghdarPishfarzID", oldValue, value);
      } 
    }
    #endregion OrdeRED Property members
    //ORDERed-PROPERTY_REGION End2
    //ORDERed-PROPERTY_REGION Begin3
    #region OrdeRED Property Available
    public virtual bool SandooghdarPishfarzIDAvailable
    {
      get{return (SandooghdarPishfarzID != 0);}
    }
    #endregion OrdeRED Property Available
    //ORDERed-PROPERTY_REGION End4

    public SandooghdarSettings(){
    }
  }//class
}//namespace
