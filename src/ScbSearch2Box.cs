/*
 * A search box that adds a second text box, txtCondition2, below the first one. The second box
 * shows the DisplayMember2 column of the checked rows, or the text given to InitValue, depending
 * on ValueFrom. Both boxes are registered as query controls, and both texts go to the search form
 * when it opens in single-select mode. Changing DisplayMember2 calls ResetDisplayText, which
 * refreshes the second box before the base refresh runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Brisalin.WinForm.Controls {
	/// <summary>
	/// 查询框控件2。
	/// 命名：以数据表查询的输入框，约定前缀为：ScbSearch..。
	/// </summary>
	[DefaultEvent("SelectedItemChanged")]
	[DefaultProperty("SearchText")]
	[ToolboxBitmap(typeof(ScbSearchBox), "ToolboxBitmap.SearchBox_00.bmp")]
    public class ScbSearch2Box : ScbSearchBox {
		#region ==属性及变量==
		/// <summary>
		/// 查询条件2（多选时，不能设置）。
		/// </summary>
		[Category("CustomerEx")]
		[Description("获取或设置查询条件2（多选时，不能设置）。")]
		[DefaultValue("")]
		public string Text2 {
			set {
                // In multi-select mode the assignment is dropped, so the getter keeps returning
                // the old text.
                if (MultiSelect == false) { txtCondition2.Text = value; }
			}
			get { return txtCondition2.Text; }
		}

		private string _displayMember2 = string.Empty;
		/// <summary>
		/// 获取或设置控件的显示的属性
		/// </summary>
		[Category("CustomerEx")]
		[Description("获取或设置控件的显示的属性。")]
		[DefaultValue("")]
		public virtual string DisplayMember2 {
			set {
				// Null becomes an empty string so that the comparison and Columns.Contains always
				// get a string, and only a real change triggers a refresh.
				if (value == null) { value = string.Empty; }
				if (_displayMember2 != value) {
					_displayMember2 = value;
					ResetDisplayText();
				}
			}
			get { return _displayMember2; }
		}

		/// <summary>
		/// 获取选择的项目的文本表示形式。
		/// </summary>
		[Category("CustomerEx")]
		[Description("获取选择的项目的文本表示形式。")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public string SearchedText2 {
			get {
				// An init value returns the text stored by InitValue. The search form returns only
				// the first checked row's column. Any other source gives null.
				if(ValueFrom == SearchBoxValueFrom.InitValue) {
					return _initText2;
				} else if(ValueFrom == SearchBoxValueFrom.SearchForm) {
					// This gives null when there is no data, no rows, or no such column, for
					// example when DisplayMember2 is still empty.
					if(_checkedData == null || _checkedData.Rows.Count == 0 || _checkedData.Columns.Contains(_displayMember2) == false) {
						return null;
					}else {
						return FormatDisplay(_checkedData.Rows[0][_displayMember2]);
					}
				}else {
					return null;
				}
			}
		}

		/// <summary>
		/// 获取选定的项目的文本表示形式。
		/// </summary>
		[Category("CustomerEx")]
		[Description("获取选定的项目的文本表示形式。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string[] CheckedTexts2 {
			get {
				if(ValueFrom == SearchBoxValueFrom.SearchForm) {
					if(_checkedData == null || _checkedData.Rows.Count == 0 || _checkedData.Columns.Contains(_displayMember2) == false) {
						return null;
					}else {
						// One entry is made per checked row, in row order: two rows holding "A"
						// and "B" give {"A", "B"} after FormatDisplay.
						string[] texts = new string[_checkedData.Rows.Count];
						for(int i = 0; i < _checkedData.Rows.Count; i++) {
							texts[i] = FormatDisplay(_checkedData.Rows[i][_displayMember2]);
						}
						return texts;
					}
				}else {
					return null;
				}
			}
		}

		/// <summary>
		/// 获取选定的项目的文本表示形式，用【,】隔开。
		/// </summary>
		[Category("CustomerEx")]
		[Description("获取选定的项目的文本表示形式，用【,】隔开。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CheckedText2 {
			get {
				if(ValueFrom == SearchBoxValueFrom.SearchForm) {
					string[] texts = CheckedTexts2;
					// A null array becomes an empty string here, while other sources still return
					// null; {"A", "B"} joins to "A, B".
					if(texts == null) {
						return string.Empty;
					}else {
						return string.Join(", ", texts);
					}
				}else {
					return null;
				}
			}
		}

        private object _initValue2 = null;
        private string _initText2 = null;

        private System.ComponentModel.IContainer components = null;

        protected TxtTextBox txtCondition2;
        #endregion

        #region ==构造函数==
        public ScbSearch2Box(bool isInitControls = true)
            : base(false) {
            // This must run before the handlers below, because it creates txtCondition2.
            InitializeComponent();
            if (isInitControls) {
                InitQueryControls();
            }
            // The second box reuses the base handlers that the first box uses.
            txtCondition2.TextChanged += new System.EventHandler(this.Condition_TextChanged);
            txtCondition2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Condition_KeyDown);
		}
		#endregion

		#region ==方法==
		/// <summary>
		/// 打开查询窗体
		/// </summary>
		public override void ShowSearchForm() {
			if(SearchForm == null) { return; }
			if(MultiSelect == false) {
				// The conditions are passed in text box order, first box then second.
				SearchForm.SetConditions(new object[]{txtCondition1.Text, txtCondition2.Text});
			}
			SearchForm.Show();
		}

		/// <summary>
		/// 初始化查询控件的值。
		/// </summary>
		/// <param name="text">显示的文字</param>
		/// <param name="value">关联值</param>
		/// <param name="text2">显示的文字2</param>
		/// <param name="value2">关联值2</param>
		public virtual void InitValue(string text, object value, string text2, object value2) {
			// The second pair is stored and shown first, and then the base handles the first pair.
			_initText2 = text2;
			_initValue2 = value2;
			this.txtCondition2.Text = text2;
			base.InitValue(text, value);
		}
		#endregion

		#region ==重载方法==
		/// <summary>
		/// 初始化查询控件列表
		/// </summary>
		protected override void InitQueryControls() {
			_queryControls.Add(this.txtCondition1);
			_queryControls.Add(this.txtCondition2);
		}
		/// <summary>
		/// 重置显示的文本
		/// </summary>
		protected override void ResetDisplayText() {
			//为了使显示文字与text1一致。
			_resetText = true;
			// CheckedText2 is empty when there are no rows and null for other sources, and either
			// way the box ends up blank.
			this.txtCondition2.Text = this.CheckedText2;
			base.ResetDisplayText();
		}
		/// <summary>
		/// 设置编辑控件的只读属性。
		/// </summary>
		protected override void SetEditReadOnly() {
			base.SetEditReadOnly();
			// This copies the state the base call has just set on the first box, so it must come
			// after that call.
			txtCondition2.ReadOnly = txtCondition1.ReadOnly;
		}

        /// <summary>
        /// 清除为空
        /// </summary>
        public override void ClearValue() {
            base.ClearValue();
        }
        #endregion

        #region ==试验代码==
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is released here; the child controls are left to the
            // base.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The second box sits at y 24 in a control 45 high and is anchored on all sides, so it
        /// grows with the control, while the button stays at the top right.
        /// </summary>
        private void InitializeComponent() {
            this.txtCondition2 = new Brisalin.WinForm.Controls.TxtTextBox();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Dock = System.Windows.Forms.DockStyle.None;
            this.btnSearch.TabIndex = 2;
            // 
            // txtCondition1
            // 
            this.txtCondition1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // txtCondition2
            // 
            this.txtCondition2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCondition2.Location = new System.Drawing.Point(0, 24);
            this.txtCondition2.Name = "txtCondition2";
            this.txtCondition2.ReadOnly = true;
            this.txtCondition2.Size = new System.Drawing.Size(124, 21);
            this.txtCondition2.TabIndex = 1;
            // 
            // ScbSearch2Box
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.txtCondition2);
            this.Name = "ScbSearch2Box";
            this.Size = new System.Drawing.Size(124, 45);
            this.Controls.SetChildIndex(this.txtCondition2, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.txtCondition1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
