using System;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.SHR_LSIO
{
    /// <summary>
    /// 機械側IO設定パネル
    /// </summary>
    public class MachineSIOControl : DriverControl
    {
		#region Visual Studio で作成されたコードの部分 (コードでは変更しないでください。)

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.Label lbStaNo;
        private System.Windows.Forms.NumericUpDown udStaNo;
        private System.Windows.Forms.Button bnDefault;
        private decimal decStaNoOldVal = 1;
        private bool bFirstValueChanged = true;
        private System.ComponentModel.IContainer components;

        private bool bCtoP = false;
        private bool bPtoC = false;
        private System.Windows.Forms.Label lbPlcModel;
        private System.Windows.Forms.RadioButton rdJW10;
        private System.Windows.Forms.RadioButton rdJW300;
        private System.Windows.Forms.Label lbWarning;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// PerformClosed runs after base disposal, so handlers must not touch the child
			// controls.
			base.Dispose( disposing );
            // 終了時にイベントを飛ばす
            PerformClosed(this, new EventArgs());
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineSIOControl));
            this.lbStaNo = new System.Windows.Forms.Label();
            this.udStaNo = new System.Windows.Forms.NumericUpDown();
            this.bnDefault = new System.Windows.Forms.Button();
            this.lbPlcModel = new System.Windows.Forms.Label();
            this.rdJW10 = new System.Windows.Forms.RadioButton();
            this.rdJW300 = new System.Windows.Forms.RadioButton();
            this.lbWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udStaNo)).BeginInit();
            this.SuspendLayout();
            // 
            // lbStaNo
            // 
            resources.ApplyResources(this.lbStaNo, "lbStaNo");
            this.lbStaNo.Name = "lbStaNo";
            // 
            // udStaNo
            // 
            resources.ApplyResources(this.udStaNo, "udStaNo");
            this.udStaNo.Maximum = new decimal(new int[] {
            77,
            0,
            0,
            0});
            this.udStaNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udStaNo.Name = "udStaNo";
            this.udStaNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udStaNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.udStaNo_KeyPress);
            this.udStaNo.ValueChanged += new System.EventHandler(this.udStaNo_ValueChanged);
            // 
            // bnDefault
            // 
            resources.ApplyResources(this.bnDefault, "bnDefault");
            this.bnDefault.Name = "bnDefault";
            this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
            // 
            // lbPlcModel
            // 
            resources.ApplyResources(this.lbPlcModel, "lbPlcModel");
            this.lbPlcModel.Name = "lbPlcModel";
            // 
            // rdJW10
            // 
            resources.ApplyResources(this.rdJW10, "rdJW10");
            this.rdJW10.Name = "rdJW10";
            // 
            // rdJW300
            // 
            resources.ApplyResources(this.rdJW300, "rdJW300");
            this.rdJW300.Name = "rdJW300";
            // 
            // lbWarning
            // 
            resources.ApplyResources(this.lbWarning, "lbWarning");
            this.lbWarning.Name = "lbWarning";
            // 
            // MachineSIOControl
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.rdJW300);
            this.Controls.Add(this.rdJW10);
            this.Controls.Add(this.lbPlcModel);
            this.Controls.Add(this.bnDefault);
            this.Controls.Add(this.udStaNo);
            this.Controls.Add(this.lbStaNo);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "MachineSIOControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ((System.ComponentModel.ISupportInitialize)(this.udStaNo)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>データを交換</summary>
        /// <param name="bSave">true：保存処理・false：読込み処理</param>
        /// <returns>制御コード</returns>
        public override uint DoDataExchange( bool bSave )
        {
            // スレーブのモデル
            DDX_Radio( bSave, rdJW10, string.Format("[node],{0}", "model"), "0" );
            DDX_Radio( bSave, rdJW300, string.Format("[node],{0}", "model"), "1" );

            if( bSave == true )
            { // コントロール→パラメータ
                bCtoP = true;
                bFirstValueChanged = true;
                // Three or more characters can never be 1 to 77, so they go straight to the last
                // valid number.
                if (udStaNo.Text.Length < 3)
                {
                    uint value;
                    // Text outside 1 to 77, including empty or non-numeric text, is replaced by
                    // the last accepted value before DDX_Text stores it.
                    if (!uint.TryParse(udStaNo.Text, out value) || value < 1 || 77 < value)
                    {
                        udStaNo.Text = decStaNoOldVal.ToString();
                        udStaNo.Value = decStaNoOldVal;
                    }
                }
                else
                {
                    udStaNo.Text = decStaNoOldVal.ToString();
                    udStaNo.Value = decStaNoOldVal;
                }
            }
            else
            { // パラメータ→コントロール
                bPtoC = true;
                bFirstValueChanged = true;
                string sValue = null;
                if (m_api[string.Format("[node],{0}", "StaNo")] != null)
                {
                    sValue = m_api[string.Format("[node],{0}", "StaNo")].ToString();
                    // The stored station number must contain only octal digits 0 to 7; any other
                    // character discards it, and so does an empty one below.
                    for (int i = 0; i < sValue.Length; i++)
                    {
                        char temp = sValue[i];
                        if (temp < '0' || temp > '7')
                        {
                            sValue = null;
                            break;
                        }
                    }
                }
               
                if (!string.IsNullOrEmpty(sValue))
                {                   
                    udStaNo.Text = sValue;
                    uint value = uint.Parse(sValue); 
                    // Octal-looking values outside 1 to 77 (e.g. 0 or 100) are clamped to the spinner
                    // Minimum or Maximum so Value stays in range.
                    udStaNo.Value = value > 77 ? udStaNo.Maximum : value < 1 ? udStaNo.Minimum : value;
                }
                else
                {
                    udStaNo.Text = decStaNoOldVal.ToString();
                    udStaNo.Value = decStaNoOldVal;
                    // The fallback value is written back so the stored parameter becomes valid
                    // even on a load.
                    m_api[string.Format("[node],{0}", "StaNo")] = udStaNo.Text;
                }

            }
            
            DDX_Text( bSave, udStaNo, string.Format("[node],{0}", "StaNo") );
            // Remember this value as the fallback for the next invalid entry.
            decStaNoOldVal = udStaNo.Value;

            return 0;
        }

        /// <summary>
        /// 初期値ボタンクリック
        /// </summary>
        /// <param name="sender">入出力エディット</param>
        /// <param name="e">EventArgs</param>
        private void bnDefault_Click(object sender, EventArgs e)
        {
            SetDefaultValue( true );
        }
        #endregion

        #endregion

        public MachineSIOControl()
        {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // Titles must be registered after InitializeComponent so the label texts are loaded
            // from resources.
            this.Group = "guimachinesio";

            // タイトル情報テーブル設定
            m_TitleTbl[string.Format("[node],{0}", "model")] = this.lbPlcModel.Text;
            m_TitleTbl[string.Format("[node],{0}", "StaNo")] = this.lbStaNo.Text;

            //ボタンを下に移動
            this.bnDefault.Location = new System.Drawing.Point(this.Size.Width - this.bnDefault.Size.Width, this.Size.Height - this.bnDefault.Size.Height);
        }
        #region 遅延入力対応イベント
        
        private void udStaNo_ValueChanged(object sender, EventArgs e)
        {
            // A ValueChanged raised while loading or saving clears both flags; only the first such
            // change after DoDataExchange falls through to the octal adjustment, later ones return
            // early.
            if (bCtoP == true || bPtoC == true)
            {
                bCtoP = false;
                bPtoC = false;
                if (bFirstValueChanged == false)
                {
                    return;
                }                
            }
            bFirstValueChanged = false;

            int iBaseVal = 3;

            uint iUdVal;
            // Cleared or non-numeric text does not hold the value before the step: a step can only
            // land on a value ending in 8 from the 7 below or on one ending in 9 from the 0 above.
            if (!uint.TryParse(udStaNo.Text, out iUdVal))
            {
                iUdVal = (uint)udStaNo.Value;
                iUdVal = (iUdVal % 10) == 8 ? iUdVal - 1 : (iUdVal % 10) == 9 ? iUdVal + 1 : iUdVal;
            }
            // When the spinner steps up from a value ending in 7 (e.g. 17), Value is 18 while the
            // text still reads 17; jump up to the next multiple of ten (20) so the upper digit
            // rolls over.
            if((iUdVal % 10) == 7 ||  (iUdVal % 10) == 8 || (iUdVal % 10) == 9 )
            {
                if (iUdVal < udStaNo.Value)
                {
                    udStaNo.Value = (iUdVal / 10 + 1) * 10;
                    return;
                }
            }
            // When the spinner steps down from a value ending in 0 (e.g. 20), Value is 19 while the
            // text still reads 20; move back by three to the value ending in 7 (17).
            if ((iUdVal % 10) == 0)
            {
                if (iUdVal > udStaNo.Value)
                {
                    udStaNo.Value = iUdVal - iBaseVal;
                    return;
                }
            }
        }
        /// <summary>
        /// キープレス発生時
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">イベント引数</param>
        private void udStaNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only the digits 0 to 7 and Backspace reach the spinner, keeping typed text
            // octal.
            if (e.KeyChar < '0' || e.KeyChar > '7')
            {
                if (e.KeyChar != (char)Keys.Back)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
