// Stand-in for the designer component library that the two forms were drawn with, which can't
// be had. Each control is the System.Windows.Forms control of the same name with only the
// members the forms set: ToolTip, shown through a System.Windows.Forms.ToolTip, and on Button
// and RadioButton the border and back colours, mapped onto FlatAppearance.
using System.Drawing;

namespace Pririza.Designer.Components {
    public class Button : System.Windows.Forms.Button {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
        public Color BorderColor { get { return FlatAppearance.BorderColor; } set { FlatAppearance.BorderColor = value; } }
        public int BorderSize { get { return FlatAppearance.BorderSize; } set { FlatAppearance.BorderSize = value; } }
        public Color CheckedBackColor { get { return FlatAppearance.CheckedBackColor; } set { FlatAppearance.CheckedBackColor = value; } }
        public Color MouseDownBackColor { get { return FlatAppearance.MouseDownBackColor; } set { FlatAppearance.MouseDownBackColor = value; } }
        public Color MouseOverBackColor { get { return FlatAppearance.MouseOverBackColor; } set { FlatAppearance.MouseOverBackColor = value; } }
    }

    public class RadioButton : System.Windows.Forms.RadioButton {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
        public Color BorderColor { get { return FlatAppearance.BorderColor; } set { FlatAppearance.BorderColor = value; } }
        public int BorderSize { get { return FlatAppearance.BorderSize; } set { FlatAppearance.BorderSize = value; } }
        public Color CheckedBackColor { get { return FlatAppearance.CheckedBackColor; } set { FlatAppearance.CheckedBackColor = value; } }
        public Color MouseDownBackColor { get { return FlatAppearance.MouseDownBackColor; } set { FlatAppearance.MouseDownBackColor = value; } }
        public Color MouseOverBackColor { get { return FlatAppearance.MouseOverBackColor; } set { FlatAppearance.MouseOverBackColor = value; } }
    }

    public class TextBox : System.Windows.Forms.TextBox {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }

    public class ProgressBar : System.Windows.Forms.ProgressBar {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }

    public class GroupBox : System.Windows.Forms.GroupBox {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }

    public class RichTextBox : System.Windows.Forms.RichTextBox {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }

    public class ComboBox : System.Windows.Forms.ComboBox {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }
}

namespace Korduene.Designer.Components {
    public class Button : Pririza.Designer.Components.Button {
    }

    public class TextBox : Pririza.Designer.Components.TextBox {
    }

    public class LinkLabel : System.Windows.Forms.LinkLabel {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }

    public class Label : System.Windows.Forms.Label {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public string ToolTip { get { return tip.GetToolTip(this); } set { tip.SetToolTip(this, value); } }
    }
}
