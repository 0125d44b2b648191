/*
 * Contracts for the lookup form behind a search box, which the using program provides, together
 * with where the box's value came from, permission kinds, and a Hashtable of extra form settings.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 查询框的查询窗体，由使用本库的程序提供（重写 ScbSearchBox.CreatSearchForm）
    /// </summary>
    public interface ISearchBoxForm : IDisposable
    {
        string Text { get; set; }
        string PKMember { get; set; }
        bool MultiSelect { get; set; }
        PurviewType PurviewType { get; set; }
        ExtendedProperties Properties { get; }
        DialogResult DialogResult { get; set; }
        /// <summary>
        /// 选中的数据行
        /// </summary>
        DataTable CheckedData { get; }
        event FormClosedEventHandler FormClosed;
        /// <summary>
        /// Takes the search conditions as an untyped object array.
        /// </summary>
        void SetConditions(object[] conditions);
        void Show();
        void RefreshData();
    }

    /// <summary>
    /// 查询框的值的来源
    /// </summary>
    public enum SearchBoxValueFrom
    {
        InitValue,
        SearchForm,
        UserInput
    }

    /// <summary>
    /// 查询的权限种类
    /// </summary>
    public enum PurviewType
    {
        /// <summary>
        /// Only None is defined.
        /// </summary>
        None
    }

    /// <summary>
    /// 查询窗体的其他自定义属性
    /// </summary>
    public class ExtendedProperties : Hashtable
    {
    }
}
