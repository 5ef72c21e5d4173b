/*
 * Parses one event row of an id, a picture kind, and then any number of message numbers, one per
 * page.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * イベント events.txt の1行
     */
    public class EventData
    {
        public int id_;
        public int kind_;//0:うれしい絵 1:かなしい絵
        public int[] msgs_;//evtmsgs.txtの番号 1ページに1つ

        public EventData(string csv)
        {
            // id,kind,msg[,msg...]
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            kind_ = JInteger.ParseInt(s[1]);
            // Every field after the first two becomes a message number: "5,1,10,11" gives msgs_
            // {10, 11}, and a row of exactly two fields gives an empty array.
            msgs_ = new int[s.Length - 2];
            for (int i = 0; i < msgs_.Length; i++)
            {
                msgs_[i] = JInteger.ParseInt(s[i + 2]);
            }
        }
    }
}
