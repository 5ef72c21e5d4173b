/*
 * Parses one area-development project row of id, area, name and develop term. area_id_ is the key
 * ApartArea.SetTaskData uses to group projects under their area.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * エリア開発プロジェクト apart_project2.txt の1行
     */
    public class ApartProject2
    {
        public int id_;
        public int area_id_;
        public string name_;
        public int develop_term_;

        public ApartProject2(int index, string csv)
        {
            // id,area,name,develop_term
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            area_id_ = JInteger.ParseInt(s[1]);
            name_ = s[2];
            develop_term_ = JInteger.ParseInt(s[3]);
        }
    }
}
