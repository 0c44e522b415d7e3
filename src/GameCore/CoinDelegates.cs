/*
 * Declares parameterless callbacks for a finished coin add, a finished coin subtract and the end
 * of the coin animation.
 */
namespace GameCore
{
    //金币增加、减少成功后的回调
    public delegate void DelAddCoin();
    public delegate void DelSubCoin();
    //金币动画播放完成的回调
    public delegate void DelPlayCoinEffect();
}
