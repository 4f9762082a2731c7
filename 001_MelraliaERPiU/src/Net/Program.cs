using System;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    static class Program
    {
        /// <summary>
        /// 인자가 있으면 창이 뜬 뒤 업데이트를 바로 시작한다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ERPU_Upgrade(args.Length > 0));
        }
    }
}
