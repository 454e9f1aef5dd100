// Stand-in for the app's server (Login.php, User_info.php, Work_list.php, Driver_record.php) and for
// the static-map renderer: a small working replacement that keeps accounts, works, driver records
// and last positions in memory and computes each reply from them. Start: Server PORT (127.0.0.1).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using Row = System.Collections.Generic.Dictionary<string, string>;

namespace Server
{
    public class Backend
    {
        readonly Dictionary<string, Row> accounts = new Dictionary<string, Row>();
        readonly List<Row> works = new List<Row>();
        readonly List<Row> records = new List<Row>();

        static readonly string[] WorkFields = { "work_id", "work_name", "work_addr", "work_sec0", "work_sec1", "work_sec2", "work_start", "work_end", "work_peono", "work_car", "work_cnt", "work_cash", "work_money", "work_memo", "carry_time", "carry_time2" };

        public static void Main(string[] args)
        {
            var listener = Listen(int.Parse(args[0]), new Backend());
            Console.WriteLine("listening on " + listener.Prefixes.First());
            Thread.Sleep(Timeout.Infinite);
        }

        /// Answers on 127.0.0.1:port from a background thread.
        public static HttpListener Listen(int port, Backend backend)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    backend.Handle(context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        void Handle(HttpListenerContext context)
        {
            byte[] body;
            var path = context.Request.Url.AbsolutePath;
            // Only size is read: the reply is a blank white PNG of that size, or 600x600 when size
            // is absent, whatever center, zoom or markers ask for. The static-map service itself
            // draws a map for those parameters.
            if (path == "/maps/api/staticmap")
            {
                var size = (context.Request.QueryString["size"] ?? "600x600").Split('x');
                body = BlankPng(int.Parse(size[0]), int.Parse(size[1]));
                context.Response.ContentType = "image/png";
            }
            else
            {
                string posted;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) posted = reader.ReadToEnd();
                var form = posted.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                    .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
                string answer;
                lock (this) answer = Answer(path, form);
                if (answer == null) context.Response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.ContentType = "text/html; charset=utf-8";
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public string Answer(string path, Dictionary<string, string> f)
        {
            string Get(string key) { return f.TryGetValue(key, out var v) ? v : null; }
            var action = path == "/Login.php" ? Get("key") : Get("waypoint");
            var user = Get("user_id") != null && accounts.TryGetValue(Get("user_id"), out var found) ? found : null;
            switch (path + " " + action)
            {
                case "/Login.php logincheck":
                    return Json(user == null ? new List<Row>() : new List<Row> { new Row { ["user_login"] = user["user_login"] } });
                case "/Login.php login":
                    if (user == null || user["user_pw"] != Get("user_pw")) return "false";
                    user["user_login"] = "1";
                    return Json(new List<Row> { Pick(user, "user_id", "user_name", "user_phone", "ceo_addr", "ceo_peo", "ceo_peono", "user_carno", "user_caryear", "user_part", "user_sec", "user_sec1", "user_sec2", "user_state") });
                case "/Login.php logout":
                    if (user != null) user["user_login"] = "0";
                    return "";

                case "/User_info.php user_id_search":
                    return user != null ? "exist" : "none";
                case "/User_info.php driver_input":
                case "/User_info.php ceo_input":
                    if (user != null) return "exist";
                    var account = new Row { ["user_login"] = "0", ["user_state"] = null, ["user_gps"] = null };
                    foreach (var key in new[] { "ceo_addr", "ceo_peo", "ceo_peono", "user_carno", "user_caryear", "user_part" }) account[key] = null;
                    foreach (var pair in f.Where(p => p.Key != "waypoint")) account[pair.Key] = pair.Value;
                    accounts[Get("user_id")] = account;
                    return "ok";
                case "/User_info.php lat_lon":
                    if (user != null) user["user_gps"] = Get("user_gps");
                    return "lat_lon";
                case "/User_info.php driver_gps":
                    return user?["user_gps"] == null ? "no" : Json(new List<Row> { Pick(user, "user_gps") });
                case "/User_info.php gps_driver_info":
                    return user == null ? "no" : Json(new List<Row> { Pick(user, "user_carno", "user_name", "user_phone") });

                case "/Work_list.php work_add":
                    var work = new Row { ["work_cnt"] = null };
                    works.Add(work);
                    Store(work, f);
                    return "ok";
                case "/Work_list.php work_re_add":
                    var old = works.FirstOrDefault(w => w["work_id"] == Get("work_id"));
                    if (old != null) Store(old, f);
                    return "ok";
                case "/Work_list.php work_search":
                    var own = works.Where(w => w["user_id"] == Get("user_id"));
                    var date = Get("searchdate");
                    List<Row> rows;
                    switch (Get("searchpoint"))
                    {
                        case "sendcount_search": rows = Counts(own); break;
                        case "w1": rows = WorkRows(works); break;
                        case "w2": rows = WorkRows(own.Where(w => string.CompareOrdinal(w["work_start"], date) == 0)); break;
                        case "w3": rows = WorkRows(own.Where(w => string.CompareOrdinal(w["work_start"], date) > 0)); break;
                        case "w4": rows = WorkRows(own.Where(w => string.CompareOrdinal(w["work_start"], date) < 0)); break;
                        case "w5": rows = WorkRows(own.Where(w => w["work_id"] == Get("work_id"))); break;
                        default: rows = new List<Row>(); break;
                    }
                    return rows.Count == 0 ? "WorkingZone Search false" : Json(rows);
                case "/Work_list.php driver_workzonlist":
                    return OrFalse(WorkRows(works.Where(w => w["work_sec0"] == Get("work_sec0") && string.CompareOrdinal(w["work_start"], Get("searchdate")) >= 0)));

                case "/Driver_record.php request_work":
                case "/Driver_record.php request_work_ok":
                    var record = records.FirstOrDefault(r => r["work_id"] == Get("work_id") && r["user_id"] == Get("user_id"));
                    if (record == null) records.Add(record = new Row());
                    foreach (var key in new[] { "work_id", "user_id", "work_sign", "sign_date", "carry_cnt", "carry_end" }) record[key] = Get(key);
                    return "ok";
                case "/Driver_record.php request_driver_work_id":
                    return Json(records.Where(r => r["work_id"] == Get("work_id") && accounts.ContainsKey(r["user_id"])).Select(r =>
                    {
                        var row = Pick(accounts[r["user_id"]], "user_id", "user_name", "user_phone", "user_carno", "user_caryear", "user_part", "user_sec1", "user_sec2", "user_state");
                        row["work_id"] = r["work_id"];
                        row["work_sign"] = r["work_sign"];
                        return row;
                    }).ToList());
                case "/Driver_record.php check_driverwork":
                    return OrFalse(Records(Get("user_id")).Select(r => Pick(r, "work_id", "work_sign", "user_id")).ToList());
                case "/Driver_record.php check_work_drivercount":
                    return OrFalse(Counts(works.Where(w => w["work_sec0"] == Get("work_sec0"))));
                case "/Driver_record.php view_oklist":
                    var asked = Records(Get("user_id")).Where(r => r["work_sign"] == "1" || r["work_sign"] == "2").Select(r => r["work_id"]).ToList();
                    return OrFalse(WorkRows(works.Where(w => asked.Contains(w["work_id"]))));
                case "/Driver_record.php driver_self_info":
                    return OrFalse(Records(Get("user_id")).Select(r => Pick(r, "work_id", "work_sign")).ToList());
            }
            return null;
        }

        /// Dates are kept as yyyy-MM-dd and times as HH:mm:ss, as a DATE and a TIME column would.
        static void Store(Row work, Dictionary<string, string> f)
        {
            foreach (var pair in f.Where(p => p.Key != "waypoint")) work[pair.Key == "carry2_time" ? "carry_time2" : pair.Key] = pair.Value;
            foreach (var key in new[] { "work_start", "work_end" })
                if (work.TryGetValue(key, out var day) && DateTime.TryParse(day, out var parsed)) work[key] = parsed.ToString("yyyy-MM-dd");
            foreach (var key in new[] { "carry_time", "carry_time2" })
                if (work.TryGetValue(key, out var time) && time != null)
                {
                    var parts = time.Split(':').Select(p => int.TryParse(p.Trim(), out var n) ? n : 0).Concat(new[] { 0, 0, 0 }).ToArray();
                    work[key] = string.Format("{0:00}:{1:00}:{2:00}", parts[0], parts[1], parts[2]);
                }
        }

        IEnumerable<Row> Records(string user_id) { return records.Where(r => r["user_id"] == user_id); }

        /// Approved drivers (sign 2) of each work that has any, under the column name the app reads.
        List<Row> Counts(IEnumerable<Row> of)
        {
            return of.Select(w => new Row { ["work_id"] = w["work_id"], ["COUNT(b.user_id)"] = records.Count(r => r["work_id"] == w["work_id"] && r["work_sign"] == "2").ToString() })
                .Where(r => r["COUNT(b.user_id)"] != "0").ToList();
        }

        static List<Row> WorkRows(IEnumerable<Row> of) { return of.Select(w => Pick(w, WorkFields)).ToList(); }

        static Row Pick(Row from, params string[] keys) { return keys.ToDictionary(k => k, k => from.TryGetValue(k, out var v) ? v : null); }

        static string OrFalse(List<Row> rows) { return rows.Count == 0 ? "false" : Json(rows); }

        static string Json(List<Row> rows) { return JsonSerializer.Serialize(rows, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }); }

        /// A blank (white) PNG of the asked size, the renderer's plain stand-in.
        public static byte[] BlankPng(int width, int height)
        {
            var raw = new byte[(width * 3 + 1) * height];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (width * 3 + 1) == 0 ? 0 : 255);
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            BigEndian(length, 0, data.Length);
            png.Write(length);
            var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(typed);
            uint crc = 0xffffffff;
            foreach (var b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var sum = new byte[4];
            BigEndian(sum, 0, (int)~crc);
            png.Write(sum);
        }

        static void BigEndian(byte[] to, int at, int value)
        {
            to[at] = (byte)(value >> 24); to[at + 1] = (byte)(value >> 16); to[at + 2] = (byte)(value >> 8); to[at + 3] = (byte)value;
        }
    }
}
