/*
 * Parses one customer comment row into its own id, the id of the customer it belongs to, and the
 * comment text from the third field.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * お客さんのコメント customer_comment.txt の1行
     */
    public class CustomerComment
    {
        public int id_;
        public int customer_id_;
        public string text_;

        public CustomerComment(int index, string csv)
        {
            // id,customer,text
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            customer_id_ = JInteger.ParseInt(s[1]);
            text_ = s[2];
        }
    }
}
