namespace Garvavan.Evvero.EBConnect.Services
{
    // マッピングファイル内カテゴリのタイトル
    internal enum MappingCategory
    {
        //①FileLoaderのカテゴリ値
        FileLoader = 0,

        //②FileSaverのカテゴリ値
        FileSaver = 1,

        //③BizCtrlerのカテゴリ値
        BizCtrler = 2,

        //④結果コードのカテゴリ値
        ExResultCd = 3,

        //⑤結果メッセージのカテゴリ値
        ExResultMsg = 4,

        //⑥インデックスファイル種類指定情報のカテゴリ値
        IndexFileType = 5,

        //ExceptionHandlerのカテゴリ
        ExHandler = 6
    }
}
