/*
 * Scene placeholder: init and default_msg_handler return 0 without acting, and next_frame only
 * counts its calls in testcnt.
 */
using NetCtrlBase;

namespace GameCtrl
{
    public class LogoBase:SceenBase
    {
        public int testcnt = 0;
        public LogoBase()
        {

        }

        public int init()
        {
            return 0;
        }

        public int default_msg_handler(int msg_id,uint data_len,byte[] pdata)
        {
            return 0;
        }

        public int next_frame()
        {
            testcnt++;
            return 0;
        }

    }
}
