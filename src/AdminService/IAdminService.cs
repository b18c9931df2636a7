namespace CineBot.AdminService {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AdminService.IAdminService")]
    public interface IAdminService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DoWork", ReplyAction="http://tempuri.org/IAdminService/DoWorkResponse")]
        void DoWork();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/DoWork", ReplyAction="http://tempuri.org/IAdminService/DoWorkResponse")]
        System.Threading.Tasks.Task DoWorkAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByLessTags", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByLessTagsResponse")]
        Common.SharedObject.Cinema[] GetMoviesByLessTags(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByLessTags", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByLessTagsResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetMoviesByLessTagsAsync(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMovieTag", ReplyAction="http://tempuri.org/IAdminService/AddMovieTagResponse")]
        void AddMovieTag(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddMovieTag", ReplyAction="http://tempuri.org/IAdminService/AddMovieTagResponse")]
        System.Threading.Tasks.Task AddMovieTagAsync(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMovieTag", ReplyAction="http://tempuri.org/IAdminService/RemoveMovieTagResponse")]
        void RemoveMovieTag(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveMovieTag", ReplyAction="http://tempuri.org/IAdminService/RemoveMovieTagResponse")]
        System.Threading.Tasks.Task RemoveMovieTagAsync(string movieUrl, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCinemaHasNotAwards", ReplyAction="http://tempuri.org/IAdminService/GetCinemaHasNotAwardsResponse")]
        Common.SharedObject.Cinema[] GetCinemaHasNotAwards(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetCinemaHasNotAwards", ReplyAction="http://tempuri.org/IAdminService/GetCinemaHasNotAwardsResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.Cinema[]> GetCinemaHasNotAwardsAsync(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMovies", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesResponse")]
        void AddContributionMovies(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMovies", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesResponse")]
        System.Threading.Tasks.Task AddContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesResponse")]
        void UpdateContributionMovies(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesResponse")]
        System.Threading.Tasks.Task UpdateContributionMoviesAsync(Common.SharedObject.ContributionMoviesProvider provider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetContributionMovies", ReplyAction="http://tempuri.org/IAdminService/GetContributionMoviesResponse")]
        Common.SharedObject.ContributionMoviesProvider[] GetContributionMovies();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetContributionMovies", ReplyAction="http://tempuri.org/IAdminService/GetContributionMoviesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesProvider[]> GetContributionMoviesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByCategory", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByCategoryResponse")]
        Common.SharedObject.ContributionMoviesItem[] GetMoviesByCategory(System.Guid categoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetMoviesByCategory", ReplyAction="http://tempuri.org/IAdminService/GetMoviesByCategoryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesItem[]> GetMoviesByCategoryAsync(System.Guid categoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesCategoryResponse")]
        Common.SharedObject.ContributionMoviesCategory AddContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/AddContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.ContributionMoviesCategory> AddContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddExtraNameToCategory", ReplyAction="http://tempuri.org/IAdminService/AddExtraNameToCategoryResponse")]
        void AddExtraNameToCategory(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddExtraNameToCategory", ReplyAction="http://tempuri.org/IAdminService/AddExtraNameToCategoryResponse")]
        System.Threading.Tasks.Task AddExtraNameToCategoryAsync(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategoryResponse")]
        void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveExtraNameFromeCategoryResponse")]
        System.Threading.Tasks.Task RemoveExtraNameFromeCategoryAsync(string contributorName, string categoryName, string extraName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesCategoryResponse")]
        void UpdateContributionMoviesCategory(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/UpdateContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task UpdateContributionMoviesCategoryAsync(string providerName, Common.SharedObject.ContributionMoviesCategory category);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveContributionMoviesCategoryResponse")]
        void RemoveContributionMoviesCategory(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveContributionMoviesCategory", ReplyAction="http://tempuri.org/IAdminService/RemoveContributionMoviesCategoryResponse")]
        System.Threading.Tasks.Task RemoveContributionMoviesCategoryAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagsFromContributors", ReplyAction="http://tempuri.org/IAdminService/GetTagsFromContributorsResponse")]
        string GetTagsFromContributors();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetTagsFromContributors", ReplyAction="http://tempuri.org/IAdminService/GetTagsFromContributorsResponse")]
        System.Threading.Tasks.Task<string> GetTagsFromContributorsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQuery", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQueryResponse")]
        Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutQuery(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQuery", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutQueryResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutQueryAsync(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamples", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamplesResponse")]
        Common.SharedObject.QuestionOnTagMovies[] GetQuestionOnTagMoviesWithoutSamples(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamples", ReplyAction="http://tempuri.org/IAdminService/GetQuestionOnTagMoviesWithoutSamplesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies[]> GetQuestionOnTagMoviesWithoutSamplesAsync(int start, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddQuestionToTagMovies", ReplyAction="http://tempuri.org/IAdminService/AddQuestionToTagMoviesResponse")]
        Common.SharedObject.QuestionOnTagMovies AddQuestionToTagMovies(Common.SharedObject.QuestionOnTagMovies question);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/AddQuestionToTagMovies", ReplyAction="http://tempuri.org/IAdminService/AddQuestionToTagMoviesResponse")]
        System.Threading.Tasks.Task<Common.SharedObject.QuestionOnTagMovies> AddQuestionToTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies question);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMoviesResponse")]
        void UpdateQueryOnQuetionTagMovies(string id, string query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdateQueryOnQuetionTagMoviesResponse")]
        System.Threading.Tasks.Task UpdateQueryOnQuetionTagMoviesAsync(string id, string query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveQuestionFromTagMovies", ReplyAction="http://tempuri.org/IAdminService/RemoveQuestionFromTagMoviesResponse")]
        void RemoveQuestionFromTagMovies(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/RemoveQuestionFromTagMovies", ReplyAction="http://tempuri.org/IAdminService/RemoveQuestionFromTagMoviesResponse")]
        System.Threading.Tasks.Task RemoveQuestionFromTagMoviesAsync(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMoviesResponse")]
        void UpdatePositionQueryOnQuestionTagMovies(Common.SharedObject.QuestionOnTagMovies[] questions);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMovies", ReplyAction="http://tempuri.org/IAdminService/UpdatePositionQueryOnQuestionTagMoviesResponse")]
        System.Threading.Tasks.Task UpdatePositionQueryOnQuestionTagMoviesAsync(Common.SharedObject.QuestionOnTagMovies[] questions);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ActivateEmail", ReplyAction="http://tempuri.org/IAdminService/ActivateEmailResponse")]
        void ActivateEmail(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAdminService/ActivateEmail", ReplyAction="http://tempuri.org/IAdminService/ActivateEmailResponse")]
        System.Threading.Tasks.Task ActivateEmailAsync(string id);
    }
}
