/*
 * Data classes for XML configuration: an application identified by a name and a byte code, plus
 * its list of parameters. Each parameter has a name, a code, a value and a 64-bit minimum and
 * maximum. XmlSerializer needs the parameterless constructors. The ToString overrides give "code -
 * name" text, with " = value" added for parameters.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SmartReleEasyProg
{
  [XmlRoot("ConfigRoot")]
  public class SimpleApp
  {
    [XmlElement("Name")]
    public string Name;
    [XmlElement("Code")]
    public byte Code;

    [XmlArray("Parameters"), XmlArrayItem("Parameter", typeof(SimpleAppParameter))]
    public List<SimpleAppParameter> Parameters;

    public SimpleApp()
    {
    }

    public SimpleApp(string Name, byte Code)
    {
      this.Name = Name;
      this.Code = Code;
    }

    public override string ToString()
    {
      return string.Format("{0} - {1}", Code, Name);
    }
  }

  public class SimpleAppParameter
  {
    [XmlElement("Name")]
    public string Name;
    [XmlElement("Code")]
    public byte Code;
    [XmlElement("Value")]
    public object Value;
    [XmlElement("ValueMin")]
    public Int64 ValueMin;
    [XmlElement("ValueMax")]
    public Int64 ValueMax;
    [XmlElement("ValueMinMaxSet")]
    public bool ValueMinMaxSet;

    public SimpleAppParameter()
    {
    }

    /// <summary>
    /// ValueMin, ValueMax and ValueMinMaxSet keep their defaults of 0, 0 and false here.
    /// </summary>
    public SimpleAppParameter(string Name, byte Code, object Value)
    {
      this.Name = Name;
      this.Code = Code;
      this.Value = Value;
    }

    public override string ToString()
    {
      return string.Format("{0} - {1} = {2}", Code, Name, Value);
    }
  }
}
