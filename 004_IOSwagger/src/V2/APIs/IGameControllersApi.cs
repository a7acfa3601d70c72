/*
 * Declares V2 game-session operations for three modes: story, survival and team battle. Each mode
 * has a start call that takes the shared Bodygamestart body, and a game-over call that takes its
 * own mode body and returns a mode-specific result. GameResult stands apart: it takes a user index
 * with a Bodygameresult body and returns ResGameRewards.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IGameControllersApi : IApiAccessor
    {
        
        ResStoryOfGame GameOverStory (Bodystorydata bodyStoryData);
        ApiResponse<ResStoryOfGame> GameOverStoryWithHttpInfo (Bodystorydata bodyStoryData);
        
        ResSurvivalOfGame GameOverSurvival (Bodysurvivaldata bodySurvivalData);
        ApiResponse<ResSurvivalOfGame> GameOverSurvivalWithHttpInfo (Bodysurvivaldata bodySurvivalData);
        
        ResTeambattleOfGame GameOverTeambattle (Bodyteambattledata bodyTeambattleData);
        ApiResponse<ResTeambattleOfGame> GameOverTeambattleWithHttpInfo (Bodyteambattledata bodyTeambattleData);
        
        ResGameRewards GameResult (int userIdx, Bodygameresult bodyGameResult);
        ApiResponse<ResGameRewards> GameResultWithHttpInfo (int userIdx, Bodygameresult bodyGameResult);
        
        /// <summary>
        /// All three start calls share Bodygamestart and return only DefaultResponse, so the mode
        /// is chosen by which method is called.
        /// </summary>
        DefaultResponse GameStartStory (Bodygamestart bodyGameStart);
        ApiResponse<DefaultResponse> GameStartStoryWithHttpInfo (Bodygamestart bodyGameStart);
        
        DefaultResponse GameStartSurvival (Bodygamestart bodyGameStart);
        ApiResponse<DefaultResponse> GameStartSurvivalWithHttpInfo (Bodygamestart bodyGameStart);
        
        DefaultResponse GameStartTeambattle (Bodygamestart bodyGameStart);
        ApiResponse<DefaultResponse> GameStartTeambattleWithHttpInfo (Bodygamestart bodyGameStart);
    }

}
