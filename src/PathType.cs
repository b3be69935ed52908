///
///Tipo de movimentação do enemy
/// Linear -> Apenas avança ate o setPoint. Possui dificuldades em desvio de obstáculos.
/// Catmull Rom -> Avança criando rotas com integração Catmull Rom. Mais realista.
/// 
public enum PathType
{
    /// <summary>
    /// Catmull Rom curves through points; linear moves straight to the set point.
    /// </summary>
    CATMULL_ROM,
    LINEAR
}
