using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_2_0_16_to_1_2_0_18()
        {
            String _fullAppPath;
            String _configFileName;
            Boolean _changed = false;
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_16_to_1_2_0_18()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_16_to_1_2_0_18()");

                String lAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                #region update skin.config

                _fullAppPath = lAppPath;
                _configFileName = @"GUI\skin.config";
                _changed = false;

                // Controllo se il file GUI\skin.config esiste
                if (File.Exists(_fullAppPath + _configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
                    BackUpConfiguration(_fullAppPath, "1.2.0.16", _configFileName);

                    XDocument lMachineXDocument = XDocument.Load(_fullAppPath + _configFileName);
                    XElement lMachinelement = XElement.Parse(lMachineXDocument.ToString());
                    XNamespace lMachineNs = lMachinelement.GetDefaultNamespace();

                    String lMachineNewConfigurationXMLString;

                    #region "Add object RowTemplate_DocumentLog_SelfDocumentDetail to GUI->skin.config"
                    #region "xml: RowTemplate_DocumentLog_SelfDocumentDetail"
                    lMachineNewConfigurationXMLString = @"
  <object name=""RowTemplate_DocumentLog_SelfDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""25""/>
    <property name=""Width"" value=""433""/>
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""ColumnCount"" value=""2""/>
    <property name=""RowCount"" value=""1""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""353""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""90""/>
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""25""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""25""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${ReadedCode}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
      </list>
    </property>
  </object>
";
                    #endregion

                    XElement lMachineNewConfigurationXML = XElement.Load(new StringReader(lMachineNewConfigurationXMLString));
                    foreach (var e in lMachineNewConfigurationXML.DescendantsAndSelf())
                    {
                        e.Name = lMachineNs + e.Name.LocalName;
                    }

                    var lObjectToAdd = from obj in lMachinelement.Elements() where (String)obj.Attribute("name") == "RowTemplate_DocumentLog_SelfDocumentDetail" select obj;

                    Console.Write("  |- Add object RowTemplate_DocumentLog_SelfDocumentDetail ...");
                    if (lObjectToAdd.Count() == 0)
                    {
                        XElement lLastOrderedObject = null;
                        foreach (var obj in lMachinelement.Elements())
                        {
                            if ((String)obj.Attribute("name") == "RowTemplate_DocumentLog_ScaleDocumentDetail")
                            {
                                lLastOrderedObject = obj;
                                break;
                            }

                        }

                        if (lLastOrderedObject != null)
                            lLastOrderedObject.AddAfterSelf(lMachineNewConfigurationXML);
                        else
                            lMachinelement.Add(lMachineNewConfigurationXML);
                        Log.WriteLog("Add object RowTemplate_DocumentLog_SelfDocumentDetail - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _changed = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region "Add object RowTemplate_SelfDocumentDetail to GUI->skin.config"
                    #region "xml: RowTemplate_SelfDocumentDetail"
                    lMachineNewConfigurationXMLString = @"
<object name=""RowTemplate_SelfDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""36""/>
    <property name=""Width"" value=""333""/>
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""ColumnCount"" value=""3""/>
    <property name=""RowCount"" value=""2""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""50""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""25""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""25""/>
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""TopLeft""/>
          <property name=""ColumnSpan"" value=""3""/>
          <property name=""TemplateText"">
            <value>${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${ReadedCode}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${NumberOfRows} righe</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${TotalPieces} Pz.</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
      </list>
    </property>
  </object>
";
                    #endregion

                    lMachineNewConfigurationXML = XElement.Load(new StringReader(lMachineNewConfigurationXMLString));
                    foreach (var e in lMachineNewConfigurationXML.DescendantsAndSelf())
                    {
                        e.Name = lMachineNs + e.Name.LocalName;
                    }

                    lObjectToAdd = from obj in lMachinelement.Elements() where (String)obj.Attribute("name") == "RowTemplate_SelfDocumentDetail" select obj;

                    Console.Write("  |- Add object RowTemplate_SelfDocumentDetail ...");
                    if (lObjectToAdd.Count() == 0)
                    {
                        XElement lLastOrderedObject = null;
                        foreach (var obj in lMachinelement.Elements())
                        {
                            if ((String)obj.Attribute("name") == "RowTemplate_ScaleDocumentDetail")
                            {
                                lLastOrderedObject = obj;
                                break;
                            }

                        }

                        if (lLastOrderedObject != null)
                            lLastOrderedObject.AddAfterSelf(lMachineNewConfigurationXML);
                        else
                            lMachinelement.Add(lMachineNewConfigurationXML);
                        Log.WriteLog("Add object RowTemplate_SelfDocumentDetail - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _changed = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion


                    if (_changed)
                    {
                        lMachinelement.Save(_fullAppPath + _configFileName);
                    }
                }

                #endregion


            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }

        }
    }
}
