/*
 * Polls a Redis server every three seconds and turns each snapshot into chart series and bindable
 * text for a WPF dashboard built on LiveCharts. The constructor creates the shared ChartValues
 * lists, takes two samples at once, and builds the series collections over those same lists. It
 * then wires a timer that stays stopped until Start is called. Each Poll fetches a fresh
 * RedisModel from the detail service and copies server facts into properties that raise
 * PropertyChanged. It also appends one time-stamped point to each rolling line series and rebuilds
 * the per-database keys/expires bars from scratch. Stop pauses polling, and Close disposes the
 * timer and empties the series collections.
 */
using Assistant.Models;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Media;

namespace Assistant.ViewModels
{
    /// <summary>
    /// One instance watches one server: the connection details in _CurrentRedisModel are fixed at
    /// construction and reused on every poll.
    /// </summary>
    public class RedisDashboard : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies a fresh RedisModel on each poll; Poll dereferences its memory, server detail,
        /// client, stats and keyspace parts without null checks, so a null part throws
        /// NullReferenceException.
        /// </summary>
        private readonly RedisDetailService _redisDetailService;
        /// <summary>
        /// Created in the constructor and running only between Start and Stop; it also serves as
        /// the lock object that keeps timer polls from overlapping.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Holds only the connection data (Name, Host, Port, Password) passed to the service; each
        /// poll's results go into a new model, not into this one.
        /// </summary>
        private RedisModel _CurrentRedisModel;

        /// <summary>
        /// Poll period in milliseconds and the divisor for _dotCount, so a new value keeps the
        /// window near three minutes, e.g. 7000 gives 25 points (175 s).
        /// </summary>
        private static int _timerInterval = 3000;
        /// <summary>
        /// Points kept per line series: 60*1000*3 / 3000 = 60, one point per tick for three
        /// minutes. Static initializers run in textual order, so _timerInterval must stay declared
        /// above this field.
        /// </summary>
        private static int _dotCount = 60 * 1000 * 3 / _timerInterval;
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName when the argument is omitted; the setters in this
        /// class pass their names explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Category labels for the stacked columns, one per database present in the last poll, in
        /// the same order as KeysChartValues and ExpiresChartValues. Poll edits this list in place
        /// through Clear and Add, not through the setter.
        /// </summary>
        private List<string> _stackedColumnLabels = new List<string>();
        public List<string> StackedColumnLabels
        {
            get { return _stackedColumnLabels; }
            set { _stackedColumnLabels = value; OnPropertyChanged("StackedColumnLabels"); }
        }

        /// <summary>
        /// Order matters: the ChartValues lists must exist before the two Poll calls fill them, and
        /// the series below are built over those same list instances. Poll runs synchronously here,
        /// so a service failure or parse error surfaces as an exception from the constructor.
        /// </summary>
        public RedisDashboard(RedisDetailService redisDetailService, RedisModel redisModel)
        {
            _CurrentRedisModel = redisModel;
            _redisDetailService = redisDetailService;
            _timer = new Timer();

            // X values are DateTime ticks, so one second on the axis is TimeSpan.TicksPerSecond =
            // 10,000,000 units.
            AxisUnit = TimeSpan.TicksPerSecond;
            // Turns an X value in ticks back into a DateTime and shows minutes and seconds only,
            // e.g. a point taken at 14:05:09 is labelled "05:09".
            XFormatter = value => new DateTime((long)value).ToString("mm:ss");
            // Memory values are stored in megabytes; F2 gives two decimals, so 52.4288 becomes
            // "52.43MB", with the decimal separator of the current culture.
            MemFormatter = value => string.Format("{0:F2}MB", value);
            InputKbpsDataPoints = new ChartValues<DataPoint<double>>();
            OutputKbpsDataPoints = new ChartValues<DataPoint<double>>();
            OpsPerSecondDataPoints = new ChartValues<DataPoint<int>>();
            ConnectedClientsDataPoints = new ChartValues<DataPoint<int>>();
            MemoryRSSDataPoints = new ChartValues<DataPoint<double>>();
            TotalKeysDataPoints = new ChartValues<DataPoint<int>>();
            KeysChartValues = new ChartValues<int>();
            ExpiresChartValues = new ChartValues<int>();
            // Two immediate samples give each line series two points, enough to draw a segment,
            // before the first timer tick.
            Poll(null,null);
            Poll(null,null);

            // Each DataPoint maps to X = timestamp in ticks and Y = value, matching AxisUnit and
            // XFormatter; both Kbps series share this one chart.
            InputOutput = new SeriesCollection(
                    Mappers.Xy<DataPoint<double>>()
                    .X(dp => dp.TimeStamp.Ticks)
                    .Y(dp => dp.Value)
                )
                {
                    new LineSeries
                    {
                        Title = "Input Kbps",
                        StrokeThickness = 1.5,
                        PointGeometry = null,
                        LineSmoothness = 0,
                        Values = InputKbpsDataPoints
                    },
                    new LineSeries
                    {
                        Title = "Output Kbps",
                        StrokeThickness = 1.5,
                        PointGeometry = null,
                        LineSmoothness = 0,
                        Values = OutputKbpsDataPoints
                    }
                };

            // Same ticks-based mapper over int values; the connected clients, memory and total
            // keys charts below repeat this pattern with their own stroke colours.
            OpsPerSecond = new SeriesCollection(Mappers.Xy<DataPoint<int>>().X(dp => dp.TimeStamp.Ticks).Y(dp => dp.Value))
            {
                new LineSeries
                {
                    Title = "Ops Per Second",
                    PointGeometry = null,
                    LineSmoothness = 0,
                    StrokeThickness = 1.5,
                    Fill = new SolidColorBrush(Colors.Transparent),
                    Values = OpsPerSecondDataPoints
                }
            };

            ConnectedClients = new SeriesCollection(Mappers.Xy<DataPoint<int>>().X(dp => dp.TimeStamp.Ticks).Y(dp => dp.Value))
            {
                new LineSeries
                {
                    Title = "Connected Clients",
                    PointGeometry = null,
                    LineSmoothness = 0,
                    Stroke =new SolidColorBrush(Color.FromRgb(170,0,169)),
                    StrokeThickness = 1.5,
                    Fill = new SolidColorBrush(Colors.Transparent),
                    Values = ConnectedClientsDataPoints
                }
            };

            MemoryRSS = new SeriesCollection(Mappers.Xy<DataPoint<double>>().X(dp => dp.TimeStamp.Ticks).Y(dp => dp.Value))
            {
                new LineSeries
                {
                    Title = "Used Memory",
                    PointGeometry = null,
                    LineSmoothness = 0,
                    Stroke =new SolidColorBrush(Color.FromRgb(57,188,89)),
                    StrokeThickness = 1.5,
                    Fill = new SolidColorBrush(Colors.Transparent),
                    Values = MemoryRSSDataPoints
                }
            };

            Keys = new SeriesCollection(Mappers.Xy<DataPoint<int>>().X(dp => dp.TimeStamp.Ticks).Y(dp => dp.Value))
            {
                new LineSeries
                {
                    Title = "Total Keys",
                    Stroke =new SolidColorBrush(Color.FromRgb(237,162,0)),
                    StrokeThickness = 1.5,
                    Fill = new SolidColorBrush(Colors.Transparent),
                    PointGeometry = null,
                    LineSmoothness = 0,
                    Values = TotalKeysDataPoints
                }
            };

            // No mapper here: bars take plain ints by index, so bar i of both series stacks under
            // label i of StackedColumnLabels.
            KeysAndExpiresCollection = new SeriesCollection {
                new StackedColumnSeries
                {
                    Values = KeysChartValues,
                    DataLabels = true,
                    Title="Keys"
                },
                new StackedColumnSeries
                {
                    Values = ExpiresChartValues,
                    DataLabels = true,
                    Title="Expires"
                }
            };
            // Setting Enabled starts the timer; the Stop call at the end of the constructor halts
            // it again, so polling begins only when Start is called.
            _timer.Enabled = true;
            _timer.Interval = _timerInterval;
            // Elapsed is raised on a thread-pool thread, not the UI thread. With the default
            // AutoReset, a poll that takes longer than the interval would overlap the next one, so
            // a tick that finds a poll still running is skipped.
            _timer.Elapsed += (source, e) =>
            {
                if (!System.Threading.Monitor.TryEnter(_timer)) return;
                try { Poll(source, e); }
                finally { System.Threading.Monitor.Exit(_timer); }
            };
            // Leaves the configured timer idle; Start later runs it with the interval and handler
            // set above.
            _timer.Stop();
        }

        /// <summary>
        /// Takes one sample. Every point added in a call carries the same timestamp, so all line
        /// charts line up on X. Runs on the constructor's thread for the first two samples and on a
        /// thread-pool thread for timer ticks. A parse failure throws partway, after the properties
        /// and series handled before it have already been updated.
        /// </summary>
        private void Poll(object source, ElapsedEventArgs e)
        {
            // Port is stored as a string and parsed here; a non-numeric port makes int.Parse throw
            // before the service is called.
            RedisModel tmpRedisModel = _redisDetailService.getRedisModelForMonitor(_CurrentRedisModel.Name, _CurrentRedisModel.Host, int.Parse(_CurrentRedisModel.Port), _CurrentRedisModel.Password);
            // Read once so all six line series get the same X value for this sample.
            var date = DateTime.Now;
            // Scalar properties are overwritten on each poll, and each setter raises
            // PropertyChanged even when the value is unchanged.
            TotalSystemMem = tmpRedisModel.RedisMemoryModel.TotalSystemMemory;
            RedisVersion = tmpRedisModel.RedisServerDetailModel.RedisVersion;
            RedisModel = tmpRedisModel.RedisServerDetailModel.RedisMode;
            TcpPort = tmpRedisModel.RedisServerDetailModel.TCPPort;
            UpTimeInDays = tmpRedisModel.RedisServerDetailModel.UptimeInDays;
            ConnectedClientsNumber = tmpRedisModel.RedisClientModel.ConnectedClients;
            BlockedClientsNumber = tmpRedisModel.RedisClientModel.BlockedClients;
            // Keeps the first space-separated word, e.g. "Linux 5.15.0 x86_64" gives "Linux"; a
            // string with no spaces is kept whole.
            OS = tmpRedisModel.RedisServerDetailModel.Os.Split(' ')[0];
            Arch = tmpRedisModel.RedisServerDetailModel.ArchBits;
            // Append then trim: the loop after the add drops the oldest points until at most
            // _dotCount (60) remain, giving a sliding three-minute window. Kbps strings are parsed
            // with the invariant culture, so "0.52" reads as 0.52 on any machine locale.
            InputKbpsDataPoints.Add(new DataPoint<double>
            {
                Value = double.Parse(tmpRedisModel.RedisStatsModel.InstantaneousInputKbps, CultureInfo.InvariantCulture),
                TimeStamp = date
            });
            while (InputKbpsDataPoints.Count > _dotCount) InputKbpsDataPoints.RemoveAt(0);

            OutputKbpsDataPoints.Add(new DataPoint<double>
            {
                Value = double.Parse(tmpRedisModel.RedisStatsModel.InstantaneousOutputKbps, CultureInfo.InvariantCulture),
                TimeStamp = date
            });
            while (OutputKbpsDataPoints.Count > _dotCount) OutputKbpsDataPoints.RemoveAt(0);

            // Ops and client counts go through int.Parse with the current culture; a value with a
            // decimal point, such as "1.5", throws FormatException.
            OpsPerSecondDataPoints.Add(new DataPoint<int>
            {
                Value = int.Parse(tmpRedisModel.RedisStatsModel.InstantaneousOpsPerSec),
                TimeStamp = date
            });
            while (OpsPerSecondDataPoints.Count > _dotCount) OpsPerSecondDataPoints.RemoveAt(0);

            ConnectedClientsDataPoints.Add(new DataPoint<int>
            {
                Value = int.Parse(tmpRedisModel.RedisClientModel.ConnectedClients),
                TimeStamp = date
            });
            while (ConnectedClientsDataPoints.Count > _dotCount) ConnectedClientsDataPoints.RemoveAt(0);


            // Converts bytes to decimal megabytes by dividing by 1,000,000, not 1,048,576:
            // 52,428,800 bytes becomes 52.4288, shown as "52.43MB".
            MemoryRSSDataPoints.Add(new DataPoint<double>
            {
                Value = tmpRedisModel.RedisMemoryModel.UsedMemoryRSSNum / 1000000d,
                TimeStamp = date
            });
            while (MemoryRSSDataPoints.Count > _dotCount) MemoryRSSDataPoints.RemoveAt(0);


            //keys
            int TotalKeysNum = 0;
            // The bars show a snapshot, not history. The values and labels are emptied and
            // refilled together so index i in each refers to the same database.
            KeysChartValues.Clear();
            ExpiresChartValues.Clear();
            StackedColumnLabels.Clear();

            // Each DbN value is split into comma-separated key=value pairs read as keys first,
            // expires second, e.g. "keys=10,expires=2,avg_ttl=0" gives 10 keys and 2 expires. A
            // null or empty value skips that database, adding no bar and no label. Fewer than two
            // pairs, or a pair without '=', throws IndexOutOfRangeException.
            string _DB0 = tmpRedisModel.RedisKeyspaceModel.Db0;
            if (!String.IsNullOrEmpty(_DB0))
            {
                string[] _Db0Arr = _DB0.Split(',');
                // Only the text after the first '=' is used and the key name is not checked, so
                // the position of each pair decides which number is keys and which is expires.
                int _Db0Keys = int.Parse(_Db0Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db0Keys);
                ExpiresChartValues.Add(int.Parse((_Db0Arr[1].Split('=')[1])));
                // Only key counts feed the running total; expires are charted but not summed.
                TotalKeysNum += _Db0Keys;
                // The label is added after both values, so the three lists grow in step.
                StackedColumnLabels.Add("DB0");
            }

            // DB1 to DB15 repeat the DB0 block. Databases are visited in numeric order and absent
            // ones leave no gap, e.g. DB0 and DB3 present gives two adjacent bars labelled DB0 and
            // DB3.
            string _DB1 = tmpRedisModel.RedisKeyspaceModel.Db1;
            if (!String.IsNullOrEmpty(_DB1))
            {
                string[] _Db1Arr = _DB1.Split(',');
                int _Db1Keys = int.Parse(_Db1Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db1Keys);
                ExpiresChartValues.Add(int.Parse((_Db1Arr[1].Split('=')[1])));
                TotalKeysNum += _Db1Keys;
                StackedColumnLabels.Add("DB1");
            }

            string _DB2 = tmpRedisModel.RedisKeyspaceModel.Db2;
            if (!String.IsNullOrEmpty(_DB2))
            {
                string[] _Db2Arr = _DB2.Split(',');
                int _Db2Keys = int.Parse(_Db2Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db2Keys);
                ExpiresChartValues.Add(int.Parse((_Db2Arr[1].Split('=')[1])));
                TotalKeysNum += _Db2Keys;
                StackedColumnLabels.Add("DB2");
            }

            string _DB3 = tmpRedisModel.RedisKeyspaceModel.Db3;
            if (!String.IsNullOrEmpty(_DB3))
            {
                string[] _Db3Arr = _DB3.Split(',');
                int _Db3Keys = int.Parse(_Db3Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db3Keys);
                ExpiresChartValues.Add(int.Parse((_Db3Arr[1].Split('=')[1])));
                TotalKeysNum += _Db3Keys;
                StackedColumnLabels.Add("DB3");
            }

            string _DB4 = tmpRedisModel.RedisKeyspaceModel.Db4;
            if (!String.IsNullOrEmpty(_DB4))
            {
                string[] _Db4Arr = _DB4.Split(',');
                int _Db4Keys = int.Parse(_Db4Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db4Keys);
                ExpiresChartValues.Add(int.Parse((_Db4Arr[1].Split('=')[1])));
                TotalKeysNum += _Db4Keys;
                StackedColumnLabels.Add("DB4");
            }

            string _DB5 = tmpRedisModel.RedisKeyspaceModel.Db5;
            if (!String.IsNullOrEmpty(_DB5))
            {
                string[] _Db5Arr = _DB5.Split(',');
                int _Db5Keys = int.Parse(_Db5Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db5Keys);
                ExpiresChartValues.Add(int.Parse((_Db5Arr[1].Split('=')[1])));
                TotalKeysNum += _Db5Keys;
                StackedColumnLabels.Add("DB5");
            }

            string _DB6 = tmpRedisModel.RedisKeyspaceModel.Db6;
            if (!String.IsNullOrEmpty(_DB6))
            {
                string[] _Db6Arr = _DB6.Split(',');
                int _Db6Keys = int.Parse(_Db6Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db6Keys);
                ExpiresChartValues.Add(int.Parse((_Db6Arr[1].Split('=')[1])));
                TotalKeysNum += _Db6Keys;
                StackedColumnLabels.Add("DB6");
            }

            string _DB7 = tmpRedisModel.RedisKeyspaceModel.Db7;
            if (!String.IsNullOrEmpty(_DB7))
            {
                string[] _Db7Arr = _DB7.Split(',');
                int _Db7Keys = int.Parse(_Db7Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db7Keys);
                ExpiresChartValues.Add(int.Parse((_Db7Arr[1].Split('=')[1])));
                TotalKeysNum += _Db7Keys;
                StackedColumnLabels.Add("DB7");
            }

            string _DB8 = tmpRedisModel.RedisKeyspaceModel.Db8;
            if (!String.IsNullOrEmpty(_DB8))
            {
                string[] _Db8Arr = _DB8.Split(',');
                int _Db8Keys = int.Parse(_Db8Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db8Keys);
                ExpiresChartValues.Add(int.Parse((_Db8Arr[1].Split('=')[1])));
                TotalKeysNum += _Db8Keys;
                StackedColumnLabels.Add("DB8");
            }

            string _DB9 = tmpRedisModel.RedisKeyspaceModel.Db9;
            if (!String.IsNullOrEmpty(_DB9))
            {
                string[] _Db9Arr = _DB9.Split(',');
                int _Db9Keys = int.Parse(_Db9Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db9Keys);
                ExpiresChartValues.Add(int.Parse((_Db9Arr[1].Split('=')[1])));
                TotalKeysNum += _Db9Keys;
                StackedColumnLabels.Add("DB9");
            }

            string _DB10 = tmpRedisModel.RedisKeyspaceModel.Db10;
            if (!String.IsNullOrEmpty(_DB10))
            {
                string[] _Db10Arr = _DB10.Split(',');
                int _Db10Keys = int.Parse(_Db10Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db10Keys);
                ExpiresChartValues.Add(int.Parse((_Db10Arr[1].Split('=')[1])));
                TotalKeysNum += _Db10Keys;
                StackedColumnLabels.Add("DB10");
            }

            string _DB11 = tmpRedisModel.RedisKeyspaceModel.Db11;
            if (!String.IsNullOrEmpty(_DB11))
            {
                string[] _Db11Arr = _DB11.Split(',');
                int _Db11Keys = int.Parse(_Db11Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db11Keys);
                ExpiresChartValues.Add(int.Parse((_Db11Arr[1].Split('=')[1])));
                TotalKeysNum += _Db11Keys;
                StackedColumnLabels.Add("DB11");
            }

            string _DB12 = tmpRedisModel.RedisKeyspaceModel.Db12;
            if (!String.IsNullOrEmpty(_DB12))
            {
                string[] _Db12Arr = _DB12.Split(',');
                int _Db12Keys = int.Parse(_Db12Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db12Keys);
                ExpiresChartValues.Add(int.Parse((_Db12Arr[1].Split('=')[1])));
                TotalKeysNum += _Db12Keys;
                StackedColumnLabels.Add("DB12");
            }

            string _DB13 = tmpRedisModel.RedisKeyspaceModel.Db13;
            if (!String.IsNullOrEmpty(_DB13))
            {
                string[] _Db13Arr = _DB13.Split(',');
                int _Db13Keys = int.Parse(_Db13Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db13Keys);
                ExpiresChartValues.Add(int.Parse((_Db13Arr[1].Split('=')[1])));
                TotalKeysNum += _Db13Keys;
                StackedColumnLabels.Add("DB13");
            }

            string _DB14 = tmpRedisModel.RedisKeyspaceModel.Db14;
            if (!String.IsNullOrEmpty(_DB14))
            {
                string[] _Db14Arr = _DB14.Split(',');
                int _Db14Keys = int.Parse(_Db14Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db14Keys);
                ExpiresChartValues.Add(int.Parse((_Db14Arr[1].Split('=')[1])));
                TotalKeysNum += _Db14Keys;
                StackedColumnLabels.Add("DB14");
            }

            string _DB15 = tmpRedisModel.RedisKeyspaceModel.Db15;
            if (!String.IsNullOrEmpty(_DB15))
            {
                string[] _Db15Arr = _DB15.Split(',');
                int _Db15Keys = int.Parse(_Db15Arr[0].Split('=')[1]);
                KeysChartValues.Add(_Db15Keys);
                ExpiresChartValues.Add(int.Parse((_Db15Arr[1].Split('=')[1])));
                TotalKeysNum += _Db15Keys;
                StackedColumnLabels.Add("DB15");
            }

            // Sum of the keys counts over DB0 to DB15, e.g. 10 in DB0 and 5 in DB3 gives 15, or 0
            // if no database reported. It is trimmed to the same 60-point window as the other
            // lines.
            TotalKeysDataPoints.Add(new DataPoint<int>
            {
                Value = TotalKeysNum,
                TimeStamp = date
            });
            while (TotalKeysDataPoints.Count > _dotCount) TotalKeysDataPoints.RemoveAt(0);
        }

        /// <summary>
        /// Ticks then arrive every _timerInterval ms; the first timer sample comes one interval
        /// after this call, not at once.
        /// </summary>
        public void Start()
        {
            _timer.Start();
        }
        /// <summary>
        /// A tick already inside Poll still runs to the end. Collected points stay in the series,
        /// so a later Start continues the same charts.
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Disposes the timer, so the instance should not be started again. It then empties every
        /// series collection so the charts drop their series; the ChartValues lists behind them
        /// keep their points.
        /// </summary>
        public void Close()
        {
            _timer.Dispose();
            KeysAndExpiresCollection.Clear();
            InputOutput.Clear();
            OpsPerSecond.Clear();
            ConnectedClients.Clear();
            MemoryRSS.Clear();
            Keys.Clear();
        }

        /// <summary>
        /// Bar heights for the stacked columns, index-aligned with ExpiresChartValues and
        /// StackedColumnLabels and refilled on every poll.
        /// </summary>
        public ChartValues<int> KeysChartValues { get; set; }
        public ChartValues<int> ExpiresChartValues { get; set; }
        /// <summary>
        /// Bound by the view for the keys/expires column chart built in the constructor.
        /// </summary>
        public SeriesCollection KeysAndExpiresCollection { get; set; }

        /// <summary>
        /// The public series collections are what the view binds to; the DataPoint lists behind
        /// them are private and written only by Poll.
        /// </summary>
        public SeriesCollection InputOutput { get; set; }
        private ChartValues<DataPoint<double>> InputKbpsDataPoints { get; set; }
        private ChartValues<DataPoint<double>> OutputKbpsDataPoints { get; set; }

        public SeriesCollection OpsPerSecond { get; set; }
        private ChartValues<DataPoint<int>> OpsPerSecondDataPoints { get; set; }

        public SeriesCollection ConnectedClients { get; set; }
        private ChartValues<DataPoint<int>> ConnectedClientsDataPoints { get; set; }

        public SeriesCollection MemoryRSS { get; set; }
        private ChartValues<DataPoint<double>> MemoryRSSDataPoints { get; set; }

        public SeriesCollection Keys { get; set; }
        private ChartValues<DataPoint<int>> TotalKeysDataPoints { get; set; }

        public Func<double, string> XFormatter { get; set; }

        /// <summary>
        /// Set once to TimeSpan.TicksPerSecond and bound as the axis unit, so the time axis steps
        /// in seconds of ticks.
        /// </summary>
        public double AxisUnit { get; set; }

        /// <summary>
        /// Meant for the memory chart's axis; expects megabytes, the unit Poll stores.
        /// </summary>
        public Func<double, string> MemFormatter { get; set; }


        private string _redisVersion;
        public string RedisVersion
        {
            get { return _redisVersion; }
            set { _redisVersion = value; OnPropertyChanged("RedisVersion"); }
        }

        /// <summary>
        /// Holds RedisServerDetailModel.RedisMode from the latest poll.
        /// </summary>
        private string _redisModel;
        public string RedisModel
        {
            get { return _redisModel; }
            set { _redisModel = value; OnPropertyChanged("RedisModel"); }
        }

        private string _tcpPort;
        public string TcpPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; OnPropertyChanged("TcpPort"); }
        }

        /// <summary>
        /// Holds the raw string from RedisMemoryModel.TotalSystemMemory; it is not converted to
        /// megabytes like the memory chart.
        /// </summary>
        private string _totalSystemMem;
        public string TotalSystemMem
        {
            get { return _totalSystemMem; }
            set { _totalSystemMem = value; OnPropertyChanged("TotalSystemMem"); }
        }

        private string _uptimeInDays;
        public string UpTimeInDays
        {
            get { return _uptimeInDays; }
            set { _uptimeInDays = value; OnPropertyChanged("UpTimeInDays"); }
        }

        /// <summary>
        /// Text form of the client count; Poll also parses the same string into the
        /// ConnectedClients chart.
        /// </summary>
        private string _connectedClientsNumber;
        public string ConnectedClientsNumber
        {
            get { return _connectedClientsNumber; }
            set { _connectedClientsNumber = value; OnPropertyChanged("ConnectedClientsNumber"); }
        }

        private string _blockedClientsNumber;
        public string BlockedClientsNumber
        {
            get { return _blockedClientsNumber; }
            set { _blockedClientsNumber = value; OnPropertyChanged("BlockedClientsNumber"); }
        }

        /// <summary>
        /// Holds only the first word of the reported OS string, as cut in Poll.
        /// </summary>
        private string _os;
        public string OS
        {
            get { return _os; }
            set { _os = value; OnPropertyChanged("OS"); }
        }

        private string _arch;
        public string Arch
        {
            get { return _arch; }
            set { _arch = value; OnPropertyChanged("Arch"); }
        }
    }
}
