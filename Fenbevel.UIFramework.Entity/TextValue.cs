namespace Fenbevel.UIFramework.Entity
{
    /// <summary>
    /// A display text paired with its value, such as a file name and its path.
    /// </summary>
    public class TextValue
    {
        public TextValue()
        {
        }

        public TextValue(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
