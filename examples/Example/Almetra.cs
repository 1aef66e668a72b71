/*
 * Creates a fresh Almetra database and points the ConnectionString app setting at it. It then adds
 * one article class and two articles in that class, and prints the class name, the class's
 * articles and the value GetMaxId returns.
 */
using System;
using System.Data;
using Almetra.BLL;

namespace Example
{
    /// <summary>Example.exe Almetra: an article class and two articles, listed.</summary>
    public static class AlmetraExample
    {
        public static void Run()
        {
            string file = Db.Create("Almetra");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));

            // The id that Add returns is reused as each article's AR_Class and in the filter text,
            // so an id of 1 gives "AR_Class=1".
            int news = new Article_Class().Add(new Almetra.Model.Article_Class { CL_ClassName = "Company news" });
            Article articles = new Article();
            articles.Add(new Almetra.Model.Article { AR_Title = "New plant opened", AR_Content = "...", AR_Class = news, AR_Time = new DateTime(2024, 4, 2) });
            articles.Add(new Almetra.Model.Article { AR_Title = "Trade fair in May", AR_Content = "...", AR_Class = news, AR_Time = new DateTime(2024, 4, 20) });

            Console.WriteLine("class " + news + ": " + new Article_Class().GetModel(news).CL_ClassName);
            foreach (DataRow row in articles.GetList("AR_Class=" + news).Tables[0].Rows)
                Console.WriteLine("article " + row["AR_ID"] + ": " + row["AR_Title"] + " (" + ((DateTime)row["AR_Time"]).ToString("yyyy-MM-dd") + ")");
            Console.WriteLine("next id: " + articles.GetMaxId());
        }
    }
}
