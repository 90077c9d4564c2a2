/// <summary>
/// Contract for receiving potion effects, with one method for the health potion and one for the
/// damage potion.
/// </summary>
public interface IApplyEffect
{
    void ApplyHealthEffect(HealthPotionSO healthPotion);
    void ApplyDamageEffect(DamagePotionSO damagePotion);
}
