/*
 * Creates an article class and two articles through the Weldedor BLL, then prints the first page
 * of the class's articles, the article and photo counts and the top news title. The result of
 * CreateClass is not used; the new ClassID is read back by SQL on the class name.
 */
using System;
using System.Data;
using Weldedor.Bll;

namespace Example
{
    /// <summary>Example.exe Weldedor: a class and two articles, paged through, with the count.</summary>
    public static class WeldedorExample
    {
        public static void Run()
        {
            string file = Db.Create("Weldedor");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));

            B_aClass classes = new B_aClass();
            classes.CreateClass(new[] { "Company news", "0", "1", "0" });
            string news = Db.Scalar(file, "select ClassID from T_aClass where ClassName='Company news'").ToString();
            Console.WriteLine("class " + news + ": " + classes.GetClassName(news) + ", may add news: " + classes.IsAddNews(news));

            B_Article articles = new B_Article();
            articles.Create(new[] { news, "New welding line", "Li", "...", "", "1", "1", "2" });
            articles.Create(new[] { news, "Visit of the mayor", "Wang", "...", "visit.jpg", "1", "0", "1" });
            // Requests page size 10 at index 0. The class key passes through GetClassID here,
            // while GetCountByClassID and GetTopNews take the raw ClassID string.
            foreach (DataRow row in articles.GetArticleRetDataSetByClassID(10, 0, classes.GetClassID(news)).Tables[0].Rows)
                Console.WriteLine("page 1: " + row["ArticleID"] + " " + row["Title"] + " by " + row["Author"]);
            Console.WriteLine("count: " + articles.GetCountByClassID(news) + ", photos: " + articles.GetAllPhotoCount());
            Console.WriteLine("top news: " + articles.GetTopNews(news)["Title"]);
        }
    }
}
