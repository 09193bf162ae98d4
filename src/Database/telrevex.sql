-- Schema of the program's database (PostgreSQL). Load it into an empty database named telrevex:
--   createdb -U postgres telrevex && psql -U postgres -d telrevex -f telrevex.sql
-- The program writes the exam date in the current culture (pt-BR: dd/MM/yyyy), so dates are read day first.
ALTER DATABASE telrevex SET datestyle = 'ISO, DMY';

CREATE TABLE pacientes (
    idpaciente serial PRIMARY KEY,
    nome text,
    datanascimento date,
    telefone text,
    email text,
    cidade text,
    estado text,
    sexo text,
    peso integer,
    altura integer,
    cpf text,
    datacadastro date,
    historiaclinica text
);

CREATE TABLE exames (
    idexame serial PRIMARY KEY,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    dataexame date,
    tipoexame text,
    realizador text,
    responsavel text,
    solicitante text,
    comentariofinal text,
    situacaocalibracao text
);

CREATE TABLE provas (
    idprova serial PRIMARY KEY,
    nomeprova text,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    canal1 double precision[],
    canal2 double precision[],
    canal3 double precision[],
    canalreferencia double precision[],
    times double precision[],
    tempo integer,
    resultados text,
    provaalterada boolean,
    tipoanalise text
);

CREATE TABLE nistagmo_espontaneo (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidadesc1 double precision[],
    mediavelocidadesc2 double precision[],
    mediavelocidadesc3 double precision[],
    posicaoinicionistagmo integer[],
    posicaofimnistagmo integer[],
    direcao text[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE nistagmo_semi_espontaneo (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidadesc1 double precision[],
    mediavelocidadesc2 double precision[],
    mediavelocidadesc3 double precision[],
    posicaoinicionistagmo integer[],
    posicaofimnistagmo integer[],
    direcao text[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE movimentos_sacadicos (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    vacrmaxesquerda double precision,
    vacrmediaesquerda double precision,
    precisaomediaesquerda double precision,
    latenciamediaesquerda double precision,
    vacrmaxdireita double precision,
    vacrmediadireita double precision,
    precisaomediadireita double precision,
    latenciamediadireita double precision,
    acertividade double precision
);

CREATE TABLE rastreio_pendular (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    amplitudeesq double precision[],
    amplitudedir double precision[],
    ganhoesq double precision[],
    ganhodir double precision[],
    frequencia double precision[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE optocinetico (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidades double precision[],
    posicaoinicionistagmo integer[],
    posicaofimnistagmo integer[],
    ganho double precision[],
    assimetria double precision[],
    direcaoassimetria text[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE prpd (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidadesesq double precision[],
    mediavelocidadesdir double precision[],
    posicaoinicionistagmoesq integer[],
    posicaofimnistagmoesq integer[],
    posicaoinicionistagmodir integer[],
    posicaofimnistagmodir integer[],
    assimetria double precision[],
    direcaoassimetria text[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE calorica (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidades double precision[],
    posicaoinicionistagmo integer[],
    posicaofimnistagmo integer[],
    direcao text[],
    porcentagemfixacao double precision[],
    resultadogeral text,
    assimetria text,
    sugestao text,
    rotina text[],
    tempo integer[]
);

CREATE TABLE calorica_gelada (
    id serial PRIMARY KEY,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    mediavelocidades double precision[],
    posicaoinicionistagmo integer[],
    posicaofimnistagmo integer[],
    direcao text[],
    porcentagemfixacao double precision[],
    rotina text[],
    tempo integer[]
);

CREATE TABLE provashit (
    id serial PRIMARY KEY,
    nomeprova text,
    idexame_fk integer REFERENCES exames(idexame) ON DELETE CASCADE,
    idpaciente_fk integer REFERENCES pacientes(idpaciente) ON DELETE CASCADE,
    resultantevelocidade double precision[],
    olhoesqvelocidade double precision[],
    olhodirvelocidade double precision[],
    canalvelocidadehead double precision[],
    times integer[],
    velocidademediaresultante double precision,
    velocidademediahead double precision,
    ganhomedio double precision,
    assimetriamedia double precision,
    desviopadrao double precision,
    indexcorretivasresultante integer[],
    indexcorretivasolhoesq integer[],
    indexcorretivasolhodir integer[],
    indexvelocidadesmaxhead integer[],
    indexvelocidadesmaxresultante integer[],
    quantidadesacadas integer,
    latenciamediasacadas double precision,
    velocidademediasacadas double precision
);
