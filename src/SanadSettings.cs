/*
 * Holds one set of sanad-related parameters as a Parameters entity without a key. There are
 * sixteen values, each with a private backing field and a virtual property whose setter stores the
 * new value and then reports the old and new values through OnPropertyChanged. A matching
 * read-only Available property for each value tells whether it is set: non-zero for the decimal
 * and int values, non-null for the nullable booleans. Validate runs the base checks first and then
 * attaches a property error to either rate that is above one.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;

using Mercury.Framework;
using Mercury.Json.Serialization;
using Commons.Foundation;

namespace Forooshgah {
  /// <summary>
  /// @brief  <see cref="Forooshgah.SanadSettings:SanadSettings.cs"/> .
  /// @file  Entities_Core/SanadSettings.cs
  /// @class  Forooshgah.SanadSettings
  /// @see:  Mercury.Framework.Parameters
  /// </summary>
  [EntityInfo(Name = "SanadSettings", HasKey = false)]
  public class SanadSettings : Parameters {
    //ORDERed-PROPERTY_REGION Begin1
    #region OrdeRED Property members
    private  decimal _DarsadMaliat;
    /// <summary>
    /// Starts at decimal zero, which DarsadMaliatAvailable reads as not set. Validate flags any
    /// value above one, so 0.09 passes while 9 gets an error.
    /// </summary>
    [EntityPropertyInfo(Name = "DarsadMaliat")]
    public virtual decimal DarsadMaliat 
    {
      get{return _DarsadMaliat;} 
      set
      {
        // The old value is captured before the field is overwritten so the notification can carry
        // both. The setter does not compare them, so assigning the same value again still raises a
        // change.
        object oldValue = _DarsadMaliat;
        _DarsadMaliat = value;
        OnPropertyChanged("DarsadMaliat", oldValue, value);
      } 
    }

    /// <summary>
    /// Shares the DarsadMaliat rules: zero reads as unavailable and anything greater than one fails
    /// Validate. Negative values pass both checks.
    /// </summary>
    private  decimal _DarsadAvarez;
    [EntityPropertyInfo(Name = "DarsadAvarez")]
    public virtual decimal DarsadAvarez 
    {
      get{return _DarsadAvarez;} 
      set
      {
        object oldValue = _DarsadAvarez;
        _DarsadAvarez = value;
        OnPropertyChanged("DarsadAvarez", oldValue, value);
      } 
    }

    /// <summary>
    /// Has no initializer, so it starts as null and ShomarehSanadAutomaticAvailable is false until
    /// a value, true or false, is assigned.
    /// </summary>
    private  bool? _ShomarehSanadAutomatic;
    [EntityPropertyInfo(Name = "ShomarehSanadAutomatic")]
    public virtual bool? ShomarehSanadAutomatic 
    {
      get{return _ShomarehSanadAutomatic;} 
      set
      {
        object oldValue = _ShomarehSanadAutomatic;
        _ShomarehSanadAutomatic = value;
        OnPropertyChanged("ShomarehSanadAutomatic", oldValue, value);
      } 
    }

    /// <summary>
    /// The initializer, not the DefaultValue attribute, is what sets the starting true. The
    /// attribute only records that default for code that reads it, so the two have to be changed
    /// together.
    /// </summary>
    private  bool? _EhtesabMaliat = true;
    [EntityPropertyInfo(Name = "EhtesabMaliat")]
    [DefaultValue(true)]
    public virtual bool? EhtesabMaliat 
    {
      get{return _EhtesabMaliat;} 
      set
      {
        object oldValue = _EhtesabMaliat;
        _EhtesabMaliat = value;
        OnPropertyChanged("EhtesabMaliat", oldValue, value);
      } 
    }

    private  bool? _EhtesabAvarez = true;
    [EntityPropertyInfo(Name = "EhtesabAvarez")]
    [DefaultValue(true)]
    public virtual bool? EhtesabAvarez 
    {
      get{return _EhtesabAvarez;} 
      set
      {
        object oldValue = _EhtesabAvarez;
        _EhtesabAvarez = value;
        OnPropertyChanged("EhtesabAvarez", oldValue, value);
      } 
    }

    private  bool? _MohasebehKhordehPool = true;
    [EntityPropertyInfo(Name = "MohasebehKhordehPool")]
    [DefaultValue(true)]
    public virtual bool? MohasebehKhordehPool 
    {
      get{return _MohasebehKhordehPool;} 
      set
      {
        object oldValue = _MohasebehKhordehPool;
        _MohasebehKhordehPool = value;
        OnPropertyChanged("MohasebehKhordehPool", oldValue, value);
      } 
    }

    /// <summary>
    /// Starts at 3, so ArghamMohasebehKhordehPoolAvailable is true on a new instance. Assigning 0
    /// makes it report unavailable, and no range is enforced on other values.
    /// </summary>
    private  int _ArghamMohasebehKhordehPool = 3;
    [EntityPropertyInfo(Name = "ArghamMohasebehKhordehPool")]
    [DefaultValue(3)]
    public virtual int ArghamMohasebehKhordehPool 
    {
      get{return _ArghamMohasebehKhordehPool;} 
      set
      {
        object oldValue = _ArghamMohasebehKhordehPool;
        _ArghamMohasebehKhordehPool = value;
        OnPropertyChanged("ArghamMohasebehKhordehPool", oldValue, value);
      } 
    }

    /// <summary>
    /// Starts at false rather than null, so its Available property is already true; only an
    /// explicit null turns that off.
    /// </summary>
    private  bool? _EzafehVariziPardakhtShavad = false;
    [EntityPropertyInfo(Name = "EzafehVariziPardakhtShavad")]
    [DefaultValue(false)]
    public virtual bool? EzafehVariziPardakhtShavad 
    {
      get{return _EzafehVariziPardakhtShavad;} 
      set
      {
        object oldValue = _EzafehVariziPardakhtShavad;
        _EzafehVariziPardakhtShavad = value;
        OnPropertyChanged("EzafehVariziPardakhtShavad", oldValue, value);
      } 
    }

    private  bool? _KasrAzTalabAutomatically = false;
    [EntityPropertyInfo(Name = "KasrAzTalabAutomatically")]
    [DefaultValue(false)]
    public virtual bool? KasrAzTalabAutomatically 
    {
      get{return _KasrAzTalabAutomatically;} 
      set
      {
        object oldValue = _KasrAzTalabAutomatically;
        _KasrAzTalabAutomatically = value;
        OnPropertyChanged("KasrAzTalabAutomatically", oldValue, value);
      } 
    }

    /// <summary>
    /// An int with no initializer, so it starts at 0 and ModdateTalighAvailable stays false until a
    /// non-zero value is set. Negative values count as available.
    /// </summary>
    private  int _ModdateTaligh;
    [EntityPropertyInfo(Name = "ModdateTaligh")]
    public virtual int ModdateTaligh 
    {
      get{return _ModdateTaligh;} 
      set
      {
        object oldValue = _ModdateTaligh;
        _ModdateTaligh = value;
        OnPropertyChanged("ModdateTaligh", oldValue, value);
      } 
    }

    private  bool? _ResetShomarehSanad = false;
    [EntityPropertyInfo(Name = "ResetShomarehSanad")]
    [DefaultValue(false)]
    public virtual bool? ResetShomarehSanad 
    {
      get{return _ResetShomarehSanad;} 
      set
      {
        object oldValue = _ResetShomarehSanad;
        _ResetShomarehSanad = value;
        OnPropertyChanged("ResetShomarehSanad", oldValue, value);
      } 
    }

    private  bool? _ForooshSeriali = false;
    [EntityPropertyInfo(Name = "ForooshSeriali")]
    [DefaultValue(false)]
    public virtual bool? ForooshSeriali 
    {
      get{return _ForooshSeriali;} 
      set
      {
        object oldValue = _ForooshSeriali;
        _ForooshSeriali = value;
        OnPropertyChanged("ForooshSeriali", oldValue, value);
      } 
    }

    /// <summary>
    /// One of the settings that start as true. As with the others here, false and true both count
    /// as available and only null does not.
    /// </summary>
    private  bool? _FactorMandehDarSabtShavad = true;
    [EntityPropertyInfo(Name = "FactorMandehDarSabtShavad")]
    [DefaultValue(true)]
    public virtual bool? FactorMandehDarSabtShavad 
    {
      get{return _FactorMandehDarSabtShavad;} 
      set
      {
        object oldValue = _FactorMandehDarSabtShavad;
        _FactorMandehDarSabtShavad = value;
        OnPropertyChanged("FactorMandehDarSabtShavad", oldValue, value);
      } 
    }

    private  bool? _AkharinGheymatForooshDarSefareshBeForoosh = false;
    [EntityPropertyInfo(Name = "AkharinGheymatForooshDarSefareshBeForoosh")]
    [DefaultValue(false)]
    public virtual bool? AkharinGheymatForooshDarSefareshBeForoosh 
    {
      get{return _AkharinGheymatForooshDarSefareshBeForoosh;} 
      set
      {
        object oldValue = _AkharinGheymatForooshDarSefareshBeForoosh;
        _AkharinGheymatForooshDarSefareshBeForoosh = value;
        OnPropertyChanged("AkharinGheymatForooshDarSefareshBeForoosh", oldValue, value);
      } 
    }

    private  bool? _AutomaticFactorWhenSefareshIsTasviehShodeh = false;
    [EntityPropertyInfo(Name = "AutomaticFactorWhenSefareshIsTasviehShodeh")]
    [DefaultValue(false)]
    public virtual bool? AutomaticFactorWhenSefareshIsTasviehShodeh 
    {
      get{return _AutomaticFactorWhenSefareshIsTasviehShodeh;} 
      set
      {
        object oldValue = _AutomaticFactorWhenSefareshIsTasviehShodeh;
        _AutomaticFactorWhenSefareshIsTasviehShodeh = value;
        OnPropertyChanged("AutomaticFactorWhenSefareshIsTasviehShodeh", oldValue, value);
      } 
    }

    private  bool? _RadifFactorWithOnvanKala = false;
    [EntityPropertyInfo(Name = "RadifFactorWithOnvanKala")]
    [DefaultValue(false)]
    public virtual bool? RadifFactorWithOnvanKala 
    {
      get{return _RadifFactorWithOnvanKala;} 
      set
      {
        object oldValue = _RadifFactorWithOnvanKala;
        _RadifFactorWithOnvanKala = value;
        OnPropertyChanged("RadifFactorWithOnvanKala", oldValue, value);
      } 
    }
    #endregion OrdeRED Property members
    //ORDERed-PROPERTY_REGION End2
    //ORDERed-PROPERTY_REGION Begin3
    #region OrdeRED Property Available
    public virtual bool DarsadMaliatAvailable
    {
      // Tests against decimal.Zero only, so a rate explicitly set to zero cannot be told apart
      // from one that was never set.
      get{return (DarsadMaliat != decimal.Zero);}
    }
    public virtual bool DarsadAvarezAvailable
    {
      get{return (DarsadAvarez != decimal.Zero);}
    }
    public virtual bool ShomarehSanadAutomaticAvailable
    {
      // For the nullable booleans, availability means having any value, so a setting holding false
      // still reports true here.
      get{return (ShomarehSanadAutomatic != null);}
    }
    public virtual bool EhtesabMaliatAvailable
    {
      get{return (EhtesabMaliat != null);}
    }
    public virtual bool EhtesabAvarezAvailable
    {
      get{return (EhtesabAvarez != null);}
    }
    public virtual bool MohasebehKhordehPoolAvailable
    {
      get{return (MohasebehKhordehPool != null);}
    }
    public virtual bool ArghamMohasebehKhordehPoolAvailable
    {
      // Zero is the not-set marker for ints, so with the starting value 3 this reads true until
      // the setting is set to 0.
      get{return (ArghamMohasebehKhordehPool != 0);}
    }
    public virtual bool EzafehVariziPardakhtShavadAvailable
    {
      get{return (EzafehVariziPardakhtShavad != null);}
    }
    public virtual bool KasrAzTalabAutomaticallyAvailable
    {
      get{return (KasrAzTalabAutomatically != null);}
    }
    public virtual bool ModdateTalighAvailable
    {
      get{return (ModdateTaligh != 0);}
    }
    public virtual bool ResetShomarehSanadAvailable
    {
      get{return (ResetShomarehSanad != null);}
    }
    public virtual bool ForooshSerialiAvailable
    {
      get{return (ForooshSeriali != null);}
    }
    public virtual bool FactorMandehDarSabtShavadAvailable
    {
      get{return (FactorMandehDarSabtShavad != null);}
    }
    public virtual bool AkharinGheymatForooshDarSefareshBeForooshAvailable
    {
      get{return (AkharinGheymatForooshDarSefareshBeForoosh != null);}
    }
    public virtual bool AutomaticFactorWhenSefareshIsTasviehShodehAvailable
    {
      get{return (AutomaticFactorWhenSefareshIsTasviehShodeh != null);}
    }
    public virtual bool RadifFactorWithOnvanKalaAvailable
    {
      get{return (RadifFactorWithOnvanKala != null);}
    }
    #endregion OrdeRED Property Available
    //ORDERed-PROPERTY_REGION End4

    public SanadSettings(){
    }
    
    /// <summary>
    /// Rechecks both rates each time it runs, passing null for a rate in range rather than skipping
    /// the call.
    /// </summary>
    public override void Validate()
    {
      // Base checks run first; the two calls below then deal only with their own properties.
      base.Validate();
      // Passes null when the rate is in range and the message otherwise. With a strict
      // greater-than test, exactly 1 is accepted and 1.01 is rejected.
      SetPropertyError("DarsadAvarez", (DarsadAvarez > decimal.One ? "درصد عوارض نمی تواند از 100 بیشتر باشد." : null));
      // Same rule for DarsadMaliat. The two checks are independent, so both properties can carry
      // errors at once.
      SetPropertyError("DarsadMaliat", (DarsadMaliat > decimal.One ? "درصد مالیات نمی تواند از 100 بیشتر باشد." : null));
    }
  }//class
}//namespace
