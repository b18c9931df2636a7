/*
 * Keeps a batch's state in one JSON file per batch type and page limit. GetModel maps a listing
 * page path to a BatchType. It then loads the matching file if one exists, or else starts a fresh
 * model, and stamps Begin. Save stamps End on the model given to the constructor and writes it
 * under the same file name, so a later GetModel with the same path and limit reads it back.
 */
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace CineBot.Batch
{
    /// <summary>
    /// Manage the state of a batch
    /// </summary>
    public class BatchStateManager
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        private readonly BatchStateModel _model;
        private string _directory = @"D:\CineBotData\Batch\";

        /// <summary>
        /// Ctor
        /// </summary>
        public BatchStateManager()
        {
            // Falls back to the C drive when the D drive folder is missing, and creates the fallback
            // folder when it is missing too.
            if (!Directory.Exists(_directory))
            {
                _directory = @"C:\CineBotData\Batch\";
                Directory.CreateDirectory(_directory);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so the storage folder is settled before the
        /// model to save is kept.
        /// </summary>
        public BatchStateManager(BatchStateModel model)
            :this()
        {
            _model = model;
        }

        public BatchStateModel GetModel(string allocinepagespath, int limitIndexPage)
        {
            var type = GetBatchType(allocinepagespath);

            // For example, "/film/aucinema/" with limit 5 gives the CinemaAlwaysShowing
            // description plus "_5.json"; every unrecognised path shares the None file for that
            // limit.
            var path = Path.Combine(_directory, type.GetDescription() + "_" + limitIndexPage + ".json");
            BatchStateModel result;
            if(File.Exists(path))
            {
                result = new BatchStateModel().FromJson(File.ReadAllText(path));
            }
            else
            {
                result = new BatchStateModel();
                result.BatchType = type;
                result.LimitPageIndex = limitIndexPage;
            }

            // Begin is reset on each load, even for a model read back from disk.
            result.Begin = DateTime.Now;
            
            return result;
        }

        /// <summary>
        /// Exact, case-sensitive comparison; any other value, null included, yields None.
        /// </summary>
        private BatchType GetBatchType(string allocinepagespath)
        {
            if(allocinepagespath == "/films/")
            {
                return BatchType.CinemaAll;
            }

            if (allocinepagespath == "/film/aucinema/")
            {
                return BatchType.CinemaAlwaysShowing;
            }

            if(allocinepagespath == "/film/sorties-semaine/")
            {
                return BatchType.CinemaReleasesOfTheWeek;
            }

            if (allocinepagespath == "/film/attendus/")
            {
                return BatchType.CinemaNext;
            }

            return BatchType.None;
        }

        /// <summary>
        /// Save the model as Json serialization
        /// </summary>
        public void Save()
        {
            // Requires the constructor that takes a model; End is stamped before serializing so it
            // lands in the file.
            _model.End = DateTime.Now;

            var json = _model.ToJson();

            // When serialization gives nothing, it is logged and no file is written, so any
            // earlier file stays as it was.
            if (string.IsNullOrEmpty(json))
            {
                Logger.Info("Impossible to cast BatchStateModel to json.");
                return;
            }

            var path = Path.Combine(_directory, _model.BatchType.GetDescription() + "_" + _model.LimitPageIndex + ".json");
            File.WriteAllText(path, json);
        }
    }

    [DataContract]
    public class BatchStateModel
    {
        [DataMember]
        public BatchType BatchType { get; set; }

        [DataMember]
        public int LastSavedIndex { get; set; }

        [DataMember]
        public DateTime Begin { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public int LimitPageIndex { get; set; }

    }
}
