/*
 * Client-side contract and proxy for a remote admin service over WCF. IAdminService declares each
 * remote operation twice, as a blocking method and as a Task-returning twin. IAdminServiceChannel
 * adds channel lifetime members for use with a ChannelFactory. AdminServiceClient implements the
 * contract by passing every call unchanged to ClientBase's Channel. No logic runs locally:
 * arguments are serialized into a message identified by the operation's Action string, and the
 * reply or fault comes back over the same channel. Binding and address come from configuration or
 * from whichever constructor is used.
 */
namespace CineBot.AdminService {
    using System;
    
    
    /// <summary>
    /// ConfigurationName is the contract name that an endpoint element in the client configuration
    /// must carry for AdminServiceClient's configuration-based constructors to find it. Arguments
    /// of every operation below are sent exactly as given, null and empty included, because the
    /// client does no validation of its own.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AdminService.IAdminService")]
    public interface IAdminService {
        
        /// <summary>
        /// Each sync and async pair shares the same Action and ReplyAction, so WCF treats them as
        /// one operation and the server cannot tell which one the client used. None of the
        /// operations sets IsOneWay, so even a void call blocks until the reply arrives, and a
        /// server fault is thrown here as an exception.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DoWork", ReplyAction="http://tempuri.org/IAdminService/DoWorkResponse")]
        void DoWork();
        
        /// <summary>
        /// The returned Task completes when the reply arrives; a fault or communication failure
        /// surfaces as an exception when the Task is awaited, not when it is created.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DoWork", ReplyAction="http://tempuri.org/IAdminService/DoWorkResponse")]
        System.Threading.Tasks.Task DoWorkAsync();
        
        /// <summary>
        /// start and offset go to the server as given, and the server decides how they select the
        /// slice. If the server returns null, the client receives null rather than an empty array,
        /// so callers should check for both.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByLessTags", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByLessTagsResponse")]
        Common.SharedObject.Cinema[] GetMoviesByLessTags(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByLessTags", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByLessTagsResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetMoviesByLessTagsAsync(int start, int offset);
        
        /// <summary>
        /// The movie is identified by its URL string rather than by an id. Because the call waits
        /// for the reply, any request sent after it reaches the server only once the tag change has
        /// been acknowledged.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMovieTag", ReplyAction="http://tempuri.org/IAdminService/AddMovieTagResponse")]
        void AddMovieTag(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMovieTag", ReplyAction="http://tempuri.org/IAdminService/AddMovieTagResponse")]
        System.Threading.Tasks.Task AddMovieTagAsync(string movieUrl, string tag);
        
        /// <summary>
        /// Takes the same movieUrl and tag pair as AddMovieTag. The server decides what happens
        /// when the pair is absent, and any error it raises comes back as a fault exception.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMovieTag", ReplyAction="http://tempuri.org/IAdminService/RemoveMovieTagResponse")]
        void RemoveMovieTag(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMovieTag", ReplyAction="http://tempuri.org/IAdminService/RemoveMovieTagResponse")]
        System.Threading.Tasks.Task RemoveMovieTagAsync(string movieUrl, string tag);
        
        /// <summary>
        /// Cinema is the type from Common.SharedObject, shared with the service, so the reply is
        /// deserialized directly into that type and not into a proxy-local copy.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCinemaHasNotAwards", ReplyAction="http://tempuri.org/IAdminService/GetCinemaHasNotAwardsResponse")]
        Common.SharedObject.Cinema[] GetCinemaHasNotAwards(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCinemaHasNotAwards", ReplyAction="http://tempuri.org/IAdminService/GetCinemaHasNotAwardsResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetCinemaHasNotAwardsAsync(int start, int offset);
        
        /// <summary>
        /// The whole provider object graph is serialized into one request, so large graphs count
        /// against the message size quotas of the binding configured for the endpoint.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMovies", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesResponse")]
        void AddContributionMovies(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMovies", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesResponse")]
        System.Threading.Tasks.Task AddContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider);
        
        /// <summary>
        /// The server only sees a serialized snapshot of provider taken at the call, so local
        /// changes made afterwards need another call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesResponse")]
        void UpdateContributionMovies(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesResponse")]
        System.Threading.Tasks.Task UpdateContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider);
        
        /// <summary>
        /// There are no paging arguments, so every provider the server returns arrives in a single
        /// reply, which is limited by the endpoint's receive size.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetContributionMovies", ReplyAction="http://tempuri.org/IAdminService/GetContributionMoviesResponse")]
        Common.SharedObject.ContributionMoviesProvider[] GetContributionMovies();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetContributionMovies", ReplyAction="http://tempuri.org/IAdminService/GetContributionMoviesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesProvider[]> GetContributionMoviesAsync();
        
        /// <summary>
        /// The Guid is sent by value; Guid.Empty is transmitted like any other id, and the server
        /// decides what it matches.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByCategory", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByCategoryResponse")]
        Common.SharedObject.ContributionMoviesItem[] GetMoviesByCategory(System.Guid categoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByCategory", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByCategoryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesItem[]> GetMoviesByCategoryAsync(System.Guid categoryId);
        
        /// <summary>
        /// The result is deserialized from the reply, so it is a different object from the category
        /// argument. Any value the server sets appears only on the returned object, not on the
        /// instance passed in.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesCategoryResponse")]
        Common.SharedObject.ContributionMoviesCategory AddContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesCategory> AddContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        /// <summary>
        /// The category is addressed by contributor name and category name strings, not by the Guid
        /// used in GetMoviesByCategory.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddExtraNameToCategory", ReplyAction="http://tempuri.org/IAdminService/AddExtraNameToCategoryResponse")]
        void AddExtraNameToCategory(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddExtraNameToCategory", ReplyAction="http://tempuri.org/IAdminService/AddExtraNameToCategoryResponse")]
        System.Threading.Tasks.Task AddExtraNameToCategoryAsync(string contributorName, string categoryName, string extraName);
        
        /// <summary>
        /// The name on the wire comes from the Action string, not from the C# method name. The
        /// Action must stay exactly as written, spelling included, to match the operation the
        /// service dispatches on.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategoryResponse")]
        void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategoryResponse")]
        System.Threading.Tasks.Task RemoveExtraNameFromeCategoryAsync(string contributorName, string categoryName, string extraName);
        
        /// <summary>
        /// Takes the same providerName and category arguments as AddContributionMoviesCategory but
        /// returns nothing, so the caller keeps its own copy of the category.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesCategoryResponse")]
        void UpdateContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task UpdateContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        /// <summary>
        /// The category is identified by a single name, unlike the add and update calls, which also
        /// pass a provider name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveContributionMoviesCategoryResponse")]
        void RemoveContributionMoviesCategory(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task RemoveContributionMoviesCategoryAsync(string name);
        
        /// <summary>
        /// Returns one string rather than an array; its format is set by the server, and any
        /// splitting is left to the caller.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagsFromContributors", ReplyAction="http://tempuri.org/IAdminService/GetTagsFromContributorsResponse")]
        string GetTagsFromContributors();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagsFromContributors", ReplyAction="http://tempuri.org/IAdminService/GetTagsFromContributorsResponse")]
        System.Threading.Tasks.Task<string> GetTagsFromContributorsAsync();
        
        /// <summary>
        /// Uses the same start and offset paging shape as GetQuestionOnTagMoviesWithoutSamples; the
        /// two differ only in the server operation they invoke.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQuery", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQueryResponse")]
        Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutQuery(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQuery", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQueryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutQueryAsync(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamples", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamplesResponse")]
        Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutSamples(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamples", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamplesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutSamplesAsync(int start, int offset);
        
        /// <summary>
        /// Like AddContributionMoviesCategory, it returns an object built from the reply, and the
        /// question argument itself is not updated by the call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddQuestionToTagMovies", ReplyAction="http://tempuri.org/IAdminService/AddQuestionToTagMoviesResponse")]
        Common.SharedObject.QuestionOnTagMovies AddQuestionToTagMovies(Common.SharedObject.QuestionOnTagMovies question);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddQuestionToTagMovies", ReplyAction="http://tempuri.org/IAdminService/AddQuestionToTagMoviesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies> AddQuestionToTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies question);
        
        /// <summary>
        /// The question is addressed by a string id here, whereas categories elsewhere in this
        /// contract use a Guid.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMoviesResponse")]
        void UpdateQueryOnQuetionTagMovies(string id, string query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMoviesResponse")]
        System.Threading.Tasks.Task UpdateQueryOnQuetionTagMoviesAsync(string id, string query);
        
        /// <summary>
        /// Identifies the question by the same string id used in UpdateQueryOnQuetionTagMovies.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveQuestionFromTagMovies", ReplyAction="http://tempuri.org/IAdminService/RemoveQuestionFromTagMoviesResponse")]
        void RemoveQuestionFromTagMovies(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveQuestionFromTagMovies", ReplyAction="http://tempuri.org/IAdminService/RemoveQuestionFromTagMoviesResponse")]
        System.Threading.Tasks.Task RemoveQuestionFromTagMoviesAsync(string id);
        
        /// <summary>
        /// The whole array goes in one message and keeps its element order through serialization,
        /// so the server receives the questions in the order they sit in the array.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMoviesResponse")]
        void UpdatePositionQueryOnQuestionTagMovies(Common.SharedObject.QuestionOnTagMovies[] questions);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMoviesResponse")]
        System.Threading.Tasks.Task UpdatePositionQueryOnQuestionTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies[] questions);
        
        /// <summary>
        /// Takes a single string id, which is forwarded without any check.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ActivateEmail", ReplyAction="http://tempuri.org/IAdminService/ActivateEmailResponse")]
        void ActivateEmail(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ActivateEmail", ReplyAction="http://tempuri.org/IAdminService/ActivateEmailResponse")]
        System.Threading.Tasks.Task ActivateEmailAsync(string id);
    }
    
    /// <summary>
    /// Combines the contract with IClientChannel, so a channel created by a ChannelFactory can be
    /// called, closed or aborted through one reference.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAdminServiceChannel : CineBot.AdminService.IAdminService, System.ServiceModel.IClientChannel {
    }
    
    /// <summary>
    /// Every call goes through ClientBase.Channel, which opens the underlying channel on first use.
    /// Once the channel is faulted it cannot be reused, and the client must be aborted and
    /// replaced. DebuggerStepThrough makes the debugger step over these pass-through bodies.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AdminServiceClient : System.ServiceModel.ClientBase<CineBot.AdminService.IAdminService>, CineBot.AdminService.IAdminService {
        
        /// <summary>
        /// Uses the single endpoint that configuration defines for the contract name
        /// AdminService.IAdminService; construction fails if there is none or more than one.
        /// </summary>
        public AdminServiceClient() {
        }
        
        /// <summary>
        /// Selects the configured endpoint element whose name equals endpointConfigurationName.
        /// </summary>
        public AdminServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes binding and behaviours from the named endpoint, but replaces its address with
        /// remoteAddress, given as a URI string.
        /// </summary>
        public AdminServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but the address is an EndpointAddress object, which can
        /// also carry identity and headers.
        /// </summary>
        public AdminServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client entirely in code from the given binding and address, with no
        /// configuration entry needed.
        /// </summary>
        public AdminServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Every member from here on only forwards to the same-named member of Channel. The
        /// interface attributes, not this class, decide how each call is sent.
        /// </summary>
        public void DoWork() {
            base.Channel.DoWork();
        }
        
        /// <summary>
        /// The channel's Task is returned as is, without awaiting. An exception thrown while
        /// starting the call surfaces here, while faults from the reply surface when the Task is
        /// awaited.
        /// </summary>
        public System.Threading.Tasks.Task DoWorkAsync() {
            return base.Channel.DoWorkAsync();
        }
        
        public Common.SharedObject.Cinema[] GetMoviesByLessTags(int start, int offset) {
            return base.Channel.GetMoviesByLessTags(start, offset);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetMoviesByLessTagsAsync(int start, int offset) {
            return base.Channel.GetMoviesByLessTagsAsync(start, offset);
        }
        
        public void AddMovieTag(string movieUrl, string tag) {
            base.Channel.AddMovieTag(movieUrl, tag);
        }
        
        public System.Threading.Tasks.Task AddMovieTagAsync(string movieUrl, string tag) {
            return base.Channel.AddMovieTagAsync(movieUrl, tag);
        }
        
        public void RemoveMovieTag(string movieUrl, string tag) {
            base.Channel.RemoveMovieTag(movieUrl, tag);
        }
        
        public System.Threading.Tasks.Task RemoveMovieTagAsync(string movieUrl, string tag) {
            return base.Channel.RemoveMovieTagAsync(movieUrl, tag);
        }
        
        public Common.SharedObject.Cinema[] GetCinemaHasNotAwards(int start, int offset) {
            return base.Channel.GetCinemaHasNotAwards(start, offset);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetCinemaHasNotAwardsAsync(int start, int offset) {
            return base.Channel.GetCinemaHasNotAwardsAsync(start, offset);
        }
        
        public void AddContributionMovies(Common.SharedObject.ContributionMoviesProvider provider) {
            base.Channel.AddContributionMovies(provider);
        }
        
        public System.Threading.Tasks.Task AddContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider) {
            return base.Channel.AddContributionMoviesAsync(provider);
        }
        
        public void UpdateContributionMovies(Common.SharedObject.ContributionMoviesProvider provider) {
            base.Channel.UpdateContributionMovies(provider);
        }
        
        public System.Threading.Tasks.Task UpdateContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider) {
            return base.Channel.UpdateContributionMoviesAsync(provider);
        }
        
        public Common.SharedObject.ContributionMoviesProvider[] GetContributionMovies() {
            return base.Channel.GetContributionMovies();
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesProvider[]> GetContributionMoviesAsync() {
            return base.Channel.GetContributionMoviesAsync();
        }
        
        public Common.SharedObject.ContributionMoviesItem[] GetMoviesByCategory(System.Guid categoryId) {
            return base.Channel.GetMoviesByCategory(categoryId);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesItem[]> GetMoviesByCategoryAsync(System.Guid categoryId) {
            return base.Channel.GetMoviesByCategoryAsync(categoryId);
        }
        
        public Common.SharedObject.ContributionMoviesCategory AddContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category) {
            return base.Channel.AddContributionMoviesCategory(providerName, category);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesCategory> AddContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category) {
            return base.Channel.AddContributionMoviesCategoryAsync(providerName, category);
        }
        
        public void AddExtraNameToCategory(string contributorName, string categoryName, string extraName) {
            base.Channel.AddExtraNameToCategory(contributorName, categoryName, extraName);
        }
        
        public System.Threading.Tasks.Task AddExtraNameToCategoryAsync(string contributorName, string categoryName, string extraName) {
            return base.Channel.AddExtraNameToCategoryAsync(contributorName, categoryName, extraName);
        }
        
        public void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName) {
            base.Channel.RemoveExtraNameFromeCategory(contributorName, categoryName, extraName);
        }
        
        public System.Threading.Tasks.Task RemoveExtraNameFromeCategoryAsync(string contributorName, string categoryName, string extraName) {
            return base.Channel.RemoveExtraNameFromeCategoryAsync(contributorName, categoryName, extraName);
        }
        
        public void UpdateContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category) {
            base.Channel.UpdateContributionMoviesCategory(providerName, category);
        }
        
        public System.Threading.Tasks.Task UpdateContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category) {
            return base.Channel.UpdateContributionMoviesCategoryAsync(providerName, category);
        }
        
        public void RemoveContributionMoviesCategory(string name) {
            base.Channel.RemoveContributionMoviesCategory(name);
        }
        
        public System.Threading.Tasks.Task RemoveContributionMoviesCategoryAsync(string name) {
            return base.Channel.RemoveContributionMoviesCategoryAsync(name);
        }
        
        public string GetTagsFromContributors() {
            return base.Channel.GetTagsFromContributors();
        }
        
        public System.Threading.Tasks.Task<string> GetTagsFromContributorsAsync() {
            return base.Channel.GetTagsFromContributorsAsync();
        }
        
        public Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutQuery(int start, int offset) {
            return base.Channel.GetQuestionOnTagMoviesWithoutQuery(start, offset);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutQueryAsync(int start, int offset) {
            return base.Channel.GetQuestionOnTagMoviesWithoutQueryAsync(start, offset);
        }
        
        public Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutSamples(int start, int offset) {
            return base.Channel.GetQuestionOnTagMoviesWithoutSamples(start, offset);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutSamplesAsync(int start, int offset) {
            return base.Channel.GetQuestionOnTagMoviesWithoutSamplesAsync(start, offset);
        }
        
        public Common.SharedObject.QuestionOnTagMovies AddQuestionToTagMovies(Common.SharedObject.QuestionOnTagMovies question) {
            return base.Channel.AddQuestionToTagMovies(question);
        }
        
        public System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies> AddQuestionToTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies question) {
            return base.Channel.AddQuestionToTagMoviesAsync(question);
        }
        
        public void UpdateQueryOnQuetionTagMovies(string id, string query) {
            base.Channel.UpdateQueryOnQuetionTagMovies(id, query);
        }
        
        public System.Threading.Tasks.Task UpdateQueryOnQuetionTagMoviesAsync(string id, string query) {
            return base.Channel.UpdateQueryOnQuetionTagMoviesAsync(id, query);
        }
        
        public void RemoveQuestionFromTagMovies(string id) {
            base.Channel.RemoveQuestionFromTagMovies(id);
        }
        
        public System.Threading.Tasks.Task RemoveQuestionFromTagMoviesAsync(string id) {
            return base.Channel.RemoveQuestionFromTagMoviesAsync(id);
        }
        
        public void UpdatePositionQueryOnQuestionTagMovies(Common.SharedObject.QuestionOnTagMovies[] questions) {
            base.Channel.UpdatePositionQueryOnQuestionTagMovies(questions);
        }
        
        public System.Threading.Tasks.Task UpdatePositionQueryOnQuestionTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies[] questions) {
            return base.Channel.UpdatePositionQueryOnQuestionTagMoviesAsync(questions);
        }
        
        public void ActivateEmail(string id) {
            base.Channel.ActivateEmail(id);
        }
        
        public System.Threading.Tasks.Task ActivateEmailAsync(string id) {
            return base.Channel.ActivateEmailAsync(id);
        }
    }
}
