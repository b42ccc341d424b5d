using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Common.CommonControl;
using System.Xml.Serialization;
using System.Xml;

namespace Fenbevel.UIFramework.ToolKits.ProtocolTranslate
{
    /// <summary>
    /// V8T协议转换
    /// </summary>
    public partial class V8TProtoclTranslateForm : KSForm
    {
        private static readonly string _current = AppDomain.CurrentDomain.BaseDirectory;

        public V8TProtoclTranslateForm()
        {
            InitializeComponent();     
        }      

        private void TranslateButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.TranslatingFileTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请选择被转换文件！");
                return;
            }

            // Translate accepts several files and shares one cache across them, so maps with the
            // same RequestID in different files are merged.
            string[] args = new string[] { this.TranslatingFileTextBox.Text };

            Translate(args);
        }

        /// <summary>
        /// Attributes are read by position, not by name. For protocol_map, 0 is RequestID, 3 is
        /// name and 5 is TID. A Name element counts as a field only with exactly 8 attributes: 0 is
        /// label, 1 Xpack, 2 type, 3 request flag, 4 response flag and 7 SbpField. Fields attach to
        /// the most recent protocol_map.
        /// </summary>
        private void Translate(string[] args)
        {
            try
            {
                ProtocolContent content = new ProtocolContent();
                Dictionary<string, ProtocolMap> protocolMapCache = new Dictionary<string, ProtocolMap>();

                ProtocolMap pm = null;
                Field curField = null;

                bool isReq = false;
                bool isResp = false;

                bool isProtocolMap = false;
                bool isField = false;
                
                for (int i = 0; i < args.Length; i++)
                {
                    var reader = XmlReader.Create(args[i]);
                    while (reader.Read())
                    {
                        //protocol_map
                        if (reader.Name == "protocol_map" && reader.NodeType == XmlNodeType.Element)
                        {
                            pm = new ProtocolMap();
                            isProtocolMap = true;
                        }
                        else if (reader.Name == "Name" && reader.NodeType == XmlNodeType.Element && reader.AttributeCount == 8)
                        {
                            isField = true;
                            curField = new Field();
                        }

                        if (isProtocolMap)
                        {
                            pm.RequestID = reader.GetAttribute(0);

                            // A repeated RequestID reuses the cached map, so its earlier fields
                            // are kept while name and TID take the latest element's values.
                            if (protocolMapCache.ContainsKey(pm.RequestID))
                            {
                                pm = protocolMapCache[pm.RequestID];
                            }

                            pm.RequestName = reader.GetAttribute(3);                
                            pm.TID = reader.GetAttribute(5);
                        }
                        else if (isField)
                        {
                            curField.Label = reader.GetAttribute(0);
                            curField.Xpack = reader.GetAttribute(1);
                            curField.XpackType = reader.GetAttribute(2);
                            curField.SbpField = reader.GetAttribute(7);

                            // Flags compare case-insensitively: "y" or "Y" means yes, any other
                            // value means no.
                            isReq = reader.GetAttribute(3).ToUpper() == "Y";
                            isResp = reader.GetAttribute(4).ToUpper() == "Y";                            
                        }

                        //最外层元素：要么是<protocol_map>，要么是<Name>
                        if (isProtocolMap)
                        {
                            // Both flags are set and cleared in the same iteration, so each
                            // element is handled on its start node only, and end and text nodes do
                            // nothing.
                            protocolMapCache[pm.RequestID] = pm;

                            isProtocolMap = false;
                        }
                        else if (isField)
                        {
                            // A field with a blank SbpField is dropped. One flagged in both
                            // columns is added as the same Field instance to both Request and
                            // Response.
                            if (curField.SbpField.Trim() != "")
                            {
                                if (isReq)
                                {
                                    pm.Request.Add(curField);
                                }

                                if (isResp)
                                {
                                    pm.Response.Add(curField);
                                }
                            }

                            isField = false;
                        }
                    }

                    reader.Close();
                }

                //增加特殊字段：设置操作员;操作令牌
                foreach (KeyValuePair<string, ProtocolMap> item in protocolMapCache)
                {
                    bool hasSetOperCode = false;
                    foreach (Field f2 in item.Value.Request)
                    {
                        if (f2.SbpField == "set_oper_code")
                        {
                            hasSetOperCode = true;
                        }
                    }

                    if (!hasSetOperCode)
                    {
                        item.Value.Request.AddRange(new Field[] { new Field("设置操作员", "scust_no2", "3", "set_oper_code") });
                    }

                    item.Value.Request.AddRange(new Field[] { new Field("操作令牌", "scert_no", "3", "scert_no") });

                    content.ProtocolMaps.Add(item.Value);
                }

                // Cancelling here discards the whole parsed result and writes nothing.
                if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                string file = saveFileDialog1.FileName;
                ConfigureMgt.SaveProtocolContent(content, file);
                ShowDialogHelper.ShowInfo("转换成功！");
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable file, is shown as a message instead of
                // propagating.
                ShowDialogHelper.ShowError(ex.Message);
            }
        }       

        private void TranslatingFileButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Title = "选择转换文件";
            openFileDialog1.Multiselect = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.TranslatingFileTextBox.Text = openFileDialog1.FileName;
            }
        }        
    }
}
