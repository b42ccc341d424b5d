namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// One field row read from an eight-attribute Name element. ToString returns Label, so lists
    /// display the label.
    /// </summary>
    public class Field
    {
        public bool IsUsed { get; set; }
        public Field()
        {
        }

        public Field(string label, string xpack, string xpackType, string sbpField)
        {
            this.Label = label;
            this.Xpack = xpack;
            this.XpackType = xpackType;
            this.SbpField = sbpField;
        }

        public string Label { get; set; }
        public string Xpack { get; set; }
        public string XpackType { get; set; }
        public string SbpField { get; set; }

        public override string ToString()
        {
            return this.Label;
        }
    }


    
}
