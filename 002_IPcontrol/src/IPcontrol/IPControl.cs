using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IPcontrol
{
    /// <summary>
    /// TextBox that filters KeyPress input by ControlMask; digitPos and DelimitNumber track the
    /// current octet length and the dot count across keystrokes, so text changed outside KeyPress
    /// leaves them out of step.
    /// </summary>
    public class IPcontrol : TextBox
    {
        //@{***********【컨트롤형식】*********}
        public enum ControlType { IPAddress, PortNumber}

        private ControlType controlType;

        public ControlType ControlMask
        {
            get { return controlType; }
            set { controlType = value; }
        }
        //@{***필드***}
        private int digitPos=0;//자릿수
        private int DelimitNumber = 0;//점갯수
        private System.ComponentModel.IContainer components = null;

        //@{생성자}
        public IPcontrol(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            this.KeyPress += new KeyPressEventHandler(IPcontrol_KeyPress);
        }

        //@{키가 눌렸을 때}
        private void IPcontrol_KeyPress(object sender, KeyPressEventArgs e)
        {
            IPcontrol txt = (IPcontrol)sender;
            switch(controlType)
            {
                // Any other ControlType value leaves e.Handled false, so every key is accepted.
                case ControlType.IPAddress: IPAddress(e); break;
                case ControlType.PortNumber: PortNumber(e); break;
            }
        }

        //@{IP 주소키}
        private void IPAddress(KeyPressEventArgs e)
        {
            //선언
            int txtLength = this.Text.Length;
            // -1 when there is no dot yet; the digit and backspace math below relies on that
            // value.
            int txtLastDot = this.Text.LastIndexOf(".");

            //10대제어
            if (e.KeyChar == 3 || e.KeyChar == 22 || e.KeyChar == 24 || e.KeyChar == 26)
            {
                // 3, 22, 24 and 26 are Ctrl+C, Ctrl+V, Ctrl+X and Ctrl+Z; they pass through
                // unfiltered, so pasted text is not checked.
                e.Handled = false;
            }

                //숫자, 점 혹은 백스페이스 허용
            else if (Char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == 8)
            {
                //현재 텍스트블록이 전체선택이였다면(백스페이스 제어 반영)
                if (this.SelectionLength == txtLength)
                {
                    // Whole text selected, including an empty box where 0 == 0: reset all state as
                    // if the field were blank before handling the key.
                    txtLastDot = -1;//index반영
                    digitPos = 0;//위치
                    DelimitNumber = 0;//점갯수
                    this.Text = null;//텍스트전체 지우기
                }
                else
                {
                    // A selection or caret inside the text is edited directly and the key is
                    // consumed, skipping the octet and dot bookkeeping below.
                    if (ReplaceSelectionOrInsert(e, txtLength))
                        return;
                }

                string txt = this.Text;

                //백스페이스아니면
                if (e.KeyChar != 8)
                {
                    //숫자
                    if (e.KeyChar != '.')
                    {
                        //숫자를 입력시 자릿수를 표시하여 자동으로 튕기기(255까지만 허용)
                        if (txtLastDot > 0)
                            digitPos = txtLength - txtLastDot;
                        else
                            digitPos++;

                        //세번째 자리
                        if (digitPos == 3)
                        {
                            //세자리 숫자가 255를 넘는지 확인
                            string str = this.Text.Substring(txtLastDot + 1) + e.KeyChar;
                            // Example: octet "25" plus key '6' gives 256, which is refused; "25"
                            // plus '5' gives 255, which is accepted.
                            if (Int32.Parse(str) > 255)
                            {
                                e.Handled = true;//차단
                                // Undo the increment made for this refused digit so the counter
                                // still matches the two digits on screen.
                                digitPos--;//점 표시했던 자릿수 초기화
                                return;
                            }
                            //세자리가 255이하이면서 점갯수가 3개 미만이면 점 입력
                            if (DelimitNumber < 3)
                            {
                                // The digit and the dot are appended by hand, and Handled stops
                                // the TextBox from adding the digit a second time.
                                this.AppendText(e.KeyChar.ToString());
                                this.AppendText(".");
                                DelimitNumber++;//점 갯수 증가
                                e.Handled = true;//입력을 딱한번만 받도록!!
                            }
                        }
                        //1,2,3자리가 채워진 상태로 숫자를 입력했을 때
                        if (digitPos == 4)
                        {
                            //1,2,3자리가 채워진 상태에서 점을 입력하지 않았을 때 점 표시
                            if (DelimitNumber < 3)
                            {
                                // A digit typed after a full octet gets a dot first; Handled stays
                                // false, so the digit itself follows the dot.
                                this.AppendText(".");
                                DelimitNumber++;//점 갯수 증가
                            }
                            else
                                e.Handled = true;
                        }
                    }
                    //점
                    else
                    {
                        //점의 갯수가 3개 이상이면 차단
                        if (DelimitNumber + 1 > 3)
                        {
                            e.Handled = true;
                            txt.TrimEnd(e.KeyChar);
                        }
                            //점의 갯수가 4개 미만이므로
                        else
                        {
                            //이미 점으로 끝나면 점 입력 무시
                            if (this.Text.EndsWith("."))
                            {
                                // Blocks an empty octet such as "1..2".
                                e.Handled = true;
                            }
                            else
                            {
                                // The dot itself is inserted by the TextBox because Handled stays
                                // false.
                                DelimitNumber++;
                            }
                        }
                    }
                }
                else//백스페이스
                {
                    e.Handled = false;
                    // The character being deleted is the trailing dot, so the dot count goes down
                    // and digitPos goes back to the length of the octet before it.
                    if (txtLength - txtLastDot == 1)
                    {
                        DelimitNumber--;
                        if (txtLastDot > -1)
                        {
                            int prevDot = txtLastDot > 0 ? this.Text.LastIndexOf('.', txtLastDot - 1) : -1;
                            digitPos = txtLastDot - prevDot - 1;
                        }
                        else
                            digitPos--;
                    }
                    else
                    {
                        // A digit is deleted; digitPos becomes the length of the current octet
                        // after the deletion. Example: "1.23" becomes 1.
                        if (txtLastDot > -1)
                            digitPos = txtLength - txtLastDot - 1;
                        else
                            digitPos = txtLength - 1;
                    }
                }
            }

                //숫자와 비우기 버튼 이외에 입력 불가능하게 문자키 강제 차단
            else
            {
                e.Handled = true;
            }
        }

        //@{포트번호키}
        private void PortNumber(KeyPressEventArgs e)
        {
            //10대제어
            if (e.KeyChar == 3 || e.KeyChar == 22 || e.KeyChar == 24 || e.KeyChar == 26)
            {
                // Clipboard and undo shortcuts pass through unfiltered, as in IPAddress.
                e.Handled = false;
            }

                //숫자 및 비우기 버튼 입력
            else if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                // Only digits and backspace are accepted; there is no range check, so values above
                // 65535 can be typed.
                e.Handled = false;
            }
                //나머지 입력값은 차단
            else
            {
                e.Handled = true;
            }
        }
        //@{선택 영역 교체 또는 현재 위치에 입력}
        private bool ReplaceSelectionOrInsert(KeyPressEventArgs e, int len)
        {
            int curPosition = this.SelectionStart;
            int curLength = this.SelectionLength;
            string txt;

            //선택된 영역이 있으면 -> 지우고 입력
            if (curLength > 0)
            {
                // Replaces the selection with the typed key and puts the caret after it; backspace
                // (char 8) only deletes the selection.
                txt = this.Text.Remove(curPosition, curLength);
                this.Text = e.KeyChar == 8 ? txt : txt.Insert(curPosition, e.KeyChar.ToString());
                e.Handled = true;
                this.SelectionStart = e.KeyChar == 8 ? curPosition : curPosition + 1;
                return true;
            }

                //선택된 영역이 없는경우 -> 현재 위치에 입력
            else if (curLength == 0 && this.SelectionStart > 0 && this.SelectionStart < len)
            {
                txt = this.Text;
                if (e.KeyChar == 8)
                {
                    // Backspace removes the character before the caret; curPosition > 0 is
                    // guaranteed by the condition above.
                    this.Text = txt.Remove(curPosition - 1, 1);
                    this.SelectionStart = curPosition - 1;
                }
                else
                {
                    this.Text = txt.Insert(curPosition, e.KeyChar.ToString());
                    this.SelectionStart = curPosition + 1;
                }
                e.Handled = true;
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
