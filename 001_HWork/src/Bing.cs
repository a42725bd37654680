/*
 * A fixed panel with a title label and a read-only, borderless, vertically scrolling text box
 * listing six computer-related ailments with their prevention tips. All of its content is set once
 * in InitializeComponent, and the control has no behaviour of its own.
 */
using System;
using System.Windows.Forms;

namespace HWork
{
    /// <summary>
    /// 电脑疾病
    /// </summary>
    public class Bing : System.Windows.Forms.UserControl
    {
        private Label labeltitle;
        private TextBox txtContent;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Bing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The shown code never assigns components, so it stays null and only the base
            // control's disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labeltitle = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Location = new System.Drawing.Point(10, 8);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(125, 12);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "电脑疾病的症状及预防";
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.White;
            this.txtContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtContent.Location = new System.Drawing.Point(10, 30);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ReadOnly = true;
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(470, 235);
            this.txtContent.TabIndex = 1;
            this.txtContent.Text = "1、颈椎病：长时间低头看屏幕，颈部肌肉劳损。预防：显示器上缘与视线平齐，每工作一小时活动一下颈部。\r\n" +
                "2、腰背痛：久坐、坐姿不正。预防：椅子要有靠背，腰部挺直，定时起身走动。\r\n" +
                "3、鼠标手（腕管综合征）：手腕长期弯曲用力。预防：手腕放平，使用腕垫，经常活动手指和手腕。\r\n" +
                "4、干眼症、视力下降：长时间注视屏幕，眨眼减少。预防：每隔二十分钟远眺片刻，多眨眼，调好屏幕亮度。\r\n" +
                "5、皮肤干燥、长斑：电脑周围静电吸附灰尘。预防：保持室内通风，用完电脑洗脸。\r\n" +
                "6、肥胖及心血管疾病：久坐少动。预防：坚持锻炼，饮食清淡。";
            // 
            // Bing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.labeltitle);
            this.Name = "Bing";
            this.Size = new System.Drawing.Size(490, 275);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
