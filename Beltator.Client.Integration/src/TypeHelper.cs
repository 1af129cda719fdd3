/*
 * Builds the generic values that ProxyControl's methods take, namely a string KeyValuePair, its
 * nullable form and a Dictionary<string, object>. It does this through plain instance methods on
 * an empty, zero-size user control, so a caller needs only an instance of this control to assemble
 * such arguments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Beltator.Client;

namespace Beltator.Client.Integration
{
    public class TypeHelper : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TypeHelper()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public KeyValuePair<string, string> CreatePair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        /// <summary>
        /// The result always has a value; to pass no name condition, pass null instead of calling
        /// this.
        /// </summary>
        public KeyValuePair<string, string>? CreateNullablePair(KeyValuePair<string, string> pair)
        {
            return new KeyValuePair<string, string>?(pair);
        }

        public Dictionary<string, object> CreateDictionary()
        {
            return new Dictionary<string,object>();
        }

        /// <summary>
        /// Uses Dictionary.Add, so a duplicate key throws ArgumentException and a null key throws
        /// ArgumentNullException rather than overwriting.
        /// </summary>
        public void AddValue(Dictionary<string, object> dictionary, string key, object value)
        {
            dictionary.Add(key, value);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TypeHelper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TypeHelper";
            this.Size = new System.Drawing.Size(0, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }

}
