/*
 * Builds one residential area from a CSV line and, through SetTaskData, gives each area the
 * projects whose area_id_ matches its id. The constructor reads only id and name; the task fields
 * start at zero with an empty Vector.
 */
using bririlin.unity.util;
using java.lang;
using java.util;

namespace data_melrolix
{
    /*
     * 住宅エリア apart_area.txt の1行
     */
    public class ApartArea
    {
        public int id_;
        public string name_;
        public int task_state = 0;//1:開発中
        public int task_index = 0;
        public int task_restCnt = 0;
        public int task_lv = 0;
        public Vector task_data = new Vector();//ApartProject2

        public ApartArea(int index, string csv)
        {
            // id,name
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
        }
        // 各エリアにそのエリアのプロジェクトを順に集める
        public static void SetTaskData(ApartArea[] areas, ApartProject2[] projects)
        {
            // Projects are appended in array order, so each area keeps file order. A project with
            // no matching area is left out, and calling this twice appends every match again,
            // since task_data is never cleared.
            for (int i = 0; i < areas.Length; i++)
            {
                for (int j = 0; j < projects.Length; j++)
                {
                    if (projects[j].area_id_ == areas[i].id_)
                    {
                        areas[i].task_data.AddElement(projects[j]);
                    }
                }
            }
        }
    }
}
