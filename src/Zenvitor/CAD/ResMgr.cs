/*
 * Chooses one of two image tables at startup and exposes it through ResMgr.Table, so forms can ask
 * for account, message, message-box, close-button and logo images without knowing which resolution
 * applies. LargeCustomResTable maps each member to a double-size resource, while
 * NormalCustomResTable maps the same members to base resources. ResMgr's static constructor runs
 * once, before the first use of Table, and checks DpiHelper.Scaled to pick the table, which then
 * stays in place for the rest of the process.
 */
using System.Drawing;

namespace Zenvitor.CAD
{
    /// <summary>
    /// Maps each member to a double-size resource. Most resource names end in _2x, but the Info,
    /// Error and Question message-box images end in _x2. AboutLogo uses the 256 logo instead of the
    /// 128 one.
    /// </summary>
    class LargeCustomResTable : IResTable
    {
        public Image AccountNormal
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_normal_2x; }
        }

        public Image AccountHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_hover_2x; }
        }

        public Image AccountDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_down_2x; }
        }
        public Image MessageNormal
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message_2x; }
        }

        public Image MessageHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message_hover_2x; }
        }

        public Image MessageDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message_down_2x; }
        }

        /// <summary>
        /// These three resource names end in _x2 rather than the _2x used elsewhere in this table.
        /// </summary>
        public Image MsgBox_Info
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_info_x2; }
        }
        public Image MsgBox_Error
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_error_x2; }
        }
        public Image MsgBox_Question
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_question_x2; }
        }
        public Image MsgBox_Finish
        {
            get { return global::Zenvitor.CAD.Properties.Resources.finish_2x; }
        }

        public Image CloseForm
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseNormal_2x; }
        }

        public Image CloseFormHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseHover_2x; }
        }

        public Image CloseFormDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseDown_2x; }
        }

        /// <summary>
        /// AppIcon and AboutLogo are virtual, so a derived table can replace just these two and
        /// inherit the rest. Both tables return the same icon resource.
        /// </summary>
        public virtual Icon AppIcon
        {
            get { return global::Zenvitor.CAD.Properties.Resources.zenvitorCAD; }
        }

        public virtual Image AboutLogo
        {
            get { return global::Zenvitor.CAD.Properties.Resources.logo256; }
        }
    }

    /// <summary>
    /// The base-resolution counterpart of LargeCustomResTable: each member maps to the resource
    /// name without a size suffix, and AboutLogo uses the 128 logo.
    /// </summary>
    class NormalCustomResTable : IResTable
    {
        public Image AccountNormal
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_normal; }
        }

        public Image AccountHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_hover; }
        }

        public Image AccountDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.account_down; }
        }
        public Image MessageNormal
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message; }
        }

        public Image MessageHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message_hover; }
        }

        public Image MessageDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.message_down; }
        }

        public Image MsgBox_Info
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_info; }
        }
        public Image MsgBox_Error
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_error; }
        }
        public Image MsgBox_Question
        {
            get { return global::Zenvitor.CAD.Properties.Resources.msgbox_question; }
        }
        public Image MsgBox_Finish
        {
            get { return global::Zenvitor.CAD.Properties.Resources.finish; }
        }

        public Image CloseForm
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseNormal; }
        }

        public Image CloseFormHover
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseHover; }
        }

        public Image CloseFormDown
        {
            get { return global::Zenvitor.CAD.Properties.Resources.imgCloseDown; }
        }

        public virtual Icon AppIcon
        {
            get { return global::Zenvitor.CAD.Properties.Resources.zenvitorCAD; }
        }

        public virtual Image AboutLogo
        {
            get { return global::Zenvitor.CAD.Properties.Resources.logo128; }
        }
    }


    class ResMgr
    {
        /// <summary>
        /// Set once by the static constructor. Table has no setter, so callers cannot switch
        /// resolution afterwards.
        /// </summary>
        static IResTable table;
        public static IResTable Table
        {
            get { return table; }
        }
        /// <summary>
        /// The runtime runs this constructor before the first access to Table, so DpiHelper.Scaled
        /// must already hold its final value by then. For example, with Scaled true,
        /// Table.CloseForm returns imgCloseNormal_2x; with Scaled false, it returns imgCloseNormal.
        /// </summary>
        static ResMgr()
        { 
            if(DpiHelper.Scaled)
                table=new LargeCustomResTable();
            else
                table=new NormalCustomResTable();
        }
    }
}
