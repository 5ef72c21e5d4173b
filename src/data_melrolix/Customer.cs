/*
 * Parses one comma-separated customer row (id, name, image, flag, regular state, area, task) into
 * public fields. SetSpecialCharaId then scans the loaded table in AppData and counts the leading
 * rows marked as clerks into CLERK_OFFSET.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * お客さん customer.txt の1行
     */
    public class Customer
    {
        public static int CLERK_OFFSET = 0;//店員キャラの数 (表の先頭に並ぶ)
        public int id_;
        public string name_;
        public int imgId_;
        public int flag_;
        public int regular_info;//0:一見 1:常連 2:店員キャラ
        public int apartArea_id_;
        public int appearApart_taskId_;
        public bool flg_inDepart = false;
        public bool flg_inRivalDepart = false;

        /// <summary>
        /// The row needs at least seven fields, read by position in the order of the comment below.
        /// </summary>
        public Customer(int index, string csv)
        {
            // id,name,img,flag,regular,area,task
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
            imgId_ = JInteger.ParseInt(s[2]);
            flag_ = JInteger.ParseInt(s[3]);
            regular_info = JInteger.ParseInt(s[4]);
            apartArea_id_ = JInteger.ParseInt(s[5]);
            appearApart_taskId_ = JInteger.ParseInt(s[6]);
        }
        public static void SetSpecialCharaId()
        {
            Customer[] customer = main.AppData.GetInstance().customer;
            CLERK_OFFSET = 0;
            // Counting stops at the first row whose regular_info is not 2, so clerk rows count
            // only if they sit at the top of the table; an empty table gives 0.
            while (CLERK_OFFSET < customer.Length && customer[CLERK_OFFSET].regular_info == 2)
            {
                CLERK_OFFSET++;
            }
        }
    }
}
